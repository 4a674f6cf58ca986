/*
 * Ages the target: after the miss roll and the magic, no-duration and Senescent immunity checks, a
 * live target gets a `Senescence` effect. The effect has a level-scaled lifetime, a color and a
 * magic damage rate.
 */
using UnityEngine;

public class Senescent : HitEffect
{
    Layout_Senescent _mLayout;
    Layout_Senescent _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Senescent;
            }
            return _mLayout;
        }
    }

    public EffectPos fxPos { get { return _layout.fxPos; } }
    public GameObject fx { get { return _layout.fx; } }

    public Color color { get { return _layout.color; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int lifeTimeByLv { get { return _layout.lifeTimeByLv; } }

    public int baseMagicDamageRate { get { return _layout.baseMagicDamageRate; } }
    public int magicDamageRateByLv { get { return _layout.magicDamageRateByLv; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (_CheckMiss(target))
            return;

        if (IsImunityArmor(target, ImunityType.Magic))
            return;

        if (IsImunityArmor(target, ImunityType.NoDuration))
            return;

        if (IsImunityArmor(target, ImunityTypeExt.Senescent))
            return;

        if (target.state == HeroState.DEAD)
            return;

        Senescence a = target.AddEffect<Senescence>();
        a.fxPos = fxPos;
        a.fx = fx;
        // Stored times 100. For example, base 400, lifeTimeByLv 20 and level 5 give 5.
        a.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        a.actor = mHero;

        // 魔法伤害加成除以1w
        a.magicDamageRate = (baseMagicDamageRate + magicDamageRateByLv * mHeroAction.levelIndex) * 0.0001f;

        a.color = color;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
