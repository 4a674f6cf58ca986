/*
 * Persuades the target: after passing the miss roll and the magic, no-duration and Persuade
 * immunity checks, a live target gets a `Persuaded` effect with a level-scaled lifetime and a
 * floating text outside quick mode.
 */
using UnityEngine;

public class Persuade : HitEffect
{
    Layout_Persuade _mLayout;
    Layout_Persuade _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Persuade;
            }
            return _mLayout;
        }
    }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int lifeTimeByLv { get { return _layout.lifeTimeByLv; } }

    public EffectPos fxPos { get { return _layout.fxPos; } }
    public GameObject fx { get { return _layout.fx; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // The miss roll is drawn before the immunity checks, so it is consumed even against
        // targets that turn out immune.
        if (_CheckMiss(target))
            return;

        if (IsImunityArmor(target, ImunityType.Magic))
            return;

        if (IsImunityArmor(target, ImunityType.NoDuration))
            return;

        if (IsImunityArmor(target, ImunityTypeExt.Persuade))
            return;

        if (target.state == HeroState.DEAD)
            return;

        Persuaded a = target.AddEffect<Persuaded>();
        a.fxPos = fxPos;
        a.fx = fx;
        // Stored times 100. For example, base 300, lifeTimeByLv 50 and level 2 give (300+100)*0.01
        // = 4.
        a.lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f;
        a.actor = mHero;

        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.SKILL, "floating_text_persuade"));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
