using UnityEngine;

/// <summary>
/// Stuns a live target with a `Stunned` effect whose time grows with level. A layout flag can skip
/// both the miss roll and the immunity checks.
/// </summary>
public class Stun : HitEffect
{
    Layout_Stun _mLayout;
    Layout_Stun _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Stun;
            }
            return _mLayout;
        }
    }

    public bool hideHero { get { return _layout.hideHero; } }

    public EffectPos fxPos { get { return _layout.fxPos; } }
    public GameObject fx { get { return _layout.fx; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int deltaByLv { get { return _layout.deltaByLv; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (target.state == HeroState.DEAD)
            return;

        // With `ignoreMiss` set, `||` short-circuits, so no miss roll is drawn and neither Stun
        // nor no-duration immunity is checked.
        if (_layout.ignoreMiss || (!_CheckMiss(target) && !IsImunityArmor(target, ImunityTypeExt.Stun) && !IsImunityArmor(target, ImunityType.NoDuration)))
        {
            Stunned a = target.AddEffect<Stunned>();
            a.hideHero = hideHero;
            a.fxPos = fxPos;
            a.fx = fx;
            // Stored times 100. For example, base 150, deltaByLv 10 and level 5 give 2.
            a.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
            a.actor = mHero;
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
