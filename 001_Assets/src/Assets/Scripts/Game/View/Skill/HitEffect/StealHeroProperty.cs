/*
 * Moves an amount of one property from the target to the caster. Energy is transferred directly;
 * any other property gets a pair of matching timed `HeroPropertyEffect`s, negative on the target
 * and positive on the caster. There is no miss roll, only magic and no-duration immunity and a
 * dead check. Outside quick mode, a pair of floating texts is shown for the properties listed in
 * the switch.
 */
using UnityEngine;

/// <summary>
/// 窃取属性，让敌人降属性，自己加属性
/// </summary>
public class StealHeroProperty : HitEffect
{
    Layout_StealHeroProperty _mLayout;
    Layout_StealHeroProperty _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_StealHeroProperty;
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// `canOverlap` and `isOneTurn` are copied unchanged to both effects of the pair.
    /// </summary>
    public bool canOverlap { get { return _layout.canOverlap; } }
    public bool isOneTurn { get { return _layout.isOneTurn; } }

    public HeroProperty property { get { return _layout.property; } }

    public int baseLifeTime { get { return _layout.baseLifeTime; } }
    public int lifeTimeByLv { get { return _layout.lifeTimeByLv; } }
    public int baseProportion { get { return _layout.baseProportion; } }
    public int proportionByLv { get { return _layout.proportionByLv; } }

    //攻击者身上被窃取方的特效
    public GameObject stealerFX { get { return _layout.stealerFX; } }

    public EffectPos stealerFXPos { get { return _layout.stealerFXPos; } }

    //被攻击者身上被窃取的特效
    public GameObject stealederFX { get { return _layout.stealederFX; } }

    public EffectPos stealederFXPos { get { return _layout.stealederFXPos; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (IsImunityArmor(target, ImunityType.Magic))
            return;

        if (IsImunityArmor(target, ImunityType.NoDuration))
            return;

        if (target.state == HeroState.DEAD)
            return;

        // Integer division by 100. For example, 1000 + 3*50 = 1150 gives 11, and any total under
        // 100 gives 0.
        int value = (baseProportion + mHeroAction.levelIndex * proportionByLv) / 100;         // 这个可以让配表好看一些

        // Energy is moved at once to the `attacker` argument, with no lifetime and no effects.
        if (property == HeroProperty.EnergyNumber)
        {
            target.energy -= value;
            attacker.energy += value;
        }
        else
        {
            // Both effects share this lifetime. For example, 500 + 3*100 = 800 gives 8.
            float liftTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f;

            var e = target.AddEffect<HeroPropertyEffect>();
            e.isOneTurn = isOneTurn;
            e.property = property;
            // Subtracts from whatever value the new effect starts with, making it a debuff on the
            // target.
            e.value -= value;
            e.lifeTime = liftTime;
            e.actor = mHero;
            e.canOverlap = canOverlap;
            e.fx = stealederFX;
            e.fxPos = stealederFXPos;
            // With `mHero` as actor, the target's debuff is removed when the stealer dies.
            e.isDestroyWhenActorDie = true;

            // The matching buff goes on `mHero`, the hero owning this component.
            e = mHero.AddEffect<HeroPropertyEffect>();
            e.isOneTurn = isOneTurn;
            e.property = property;
            e.value += value;
            e.lifeTime = liftTime;
            e.actor = mHero;
            e.canOverlap = canOverlap;
            e.fx = stealerFX;
            e.fxPos = stealerFXPos;

            e.isDestroyWhenActorDie = true;
        }

        if (!MatchManager.instance.isQuickly)
        {
            // Properties not listed here, including EnergyNumber, show no text. The four
            // speed-like properties share the speed texts.
            switch (property)
            {
                case HeroProperty.PhyAttackPowerValue:
                    MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.SKILL, "floating_text_dec_attack"));
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.BUFF, "floating_text_inc_attack"));
                    break;
                case HeroProperty.PhyDefendValue:
                    MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.SKILL, "floating_text_dec_amor"));
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.BUFF, "floating_text_inc_amor"));
                    break;
                case HeroProperty.AttackSpeed:
                case HeroProperty.MoveSpeed:
                case HeroProperty.AttackDistance:
                case HeroProperty.CriticalStrikeDamageFix:
                    MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.SKILL, "floating_text_dec_speed"));
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.BUFF, "floating_text_inc_speed"));
                    break;
            }
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
