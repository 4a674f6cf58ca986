/*
 * Freezes the target with a Frozen effect carrying the layout's visuals, the hide flag, a
 * level-scaled lifetime and the hero running the effect as actor. This happens only if the target
 * passes the miss roll and has no immunity that blocks it.
 */
using UnityEngine;

public class Freeze : HitEffect
{
    public delegate void ForzenHandler();

    public static event ForzenHandler frozenEvent;

    private Layout_Freeze _mLayout;
    public Freeze()
    {

    }


    private Layout_Freeze _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Freeze;
            }
            return _mLayout;
        }
    }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }

    public int deltaByLv { get { return _layout.deltaByLv; } }

    public EffectPos fxPos { get { return _layout.fxPos; } }

    public GameObject fx { get { return _layout.fx; } }

    public bool hideObject { get { return _layout.hideObject; } }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        // Any one of these stops the freeze: a miss, a magic, no-duration or freeze immunity, or a
        // dead target. Unlike Exile, there is no override.
        if (_CheckMiss(target) || IsImunityArmor(target, ImunityType.Magic)
            || IsImunityArmor(target, ImunityType.NoDuration) || IsImunityArmor(target,ImunityTypeExt.Freeze)
            || target.state == HeroState.Death)
        {
            return;
        }
        Frozen s = target.AddEffect<Frozen>();
        s.fxPos = fxPos;
        // Lifetime is in hundredths, e.g. 100 + 20 × levelIndex 3 gives 1.6.
        s.lifeTime = (baseLifeTime + deltaByLv * this.mHeroAction.levelIndex) * 0.01f;
        s.fx = fx;
        s.hideObject = hideObject;
        s.actor = mHero;

    }

    public override bool IsApplicable(Hero attacker,Hero target)
    {
        return base.IsApplicable(attacker,target);
    }
}
