/*
 * Changes one hero property on a target by a level-scaled amount. It skips targets whose armor
 * grants NoDuration immunity and targets already dead. Energy is changed directly and permanently;
 * any other property gets a timed HeroPropertyEffect component holding the delta. Then, outside
 * quick mode, a buff or debuff floating text is shown for attack, armor and speed properties
 * according to the sign of the delta. The discount passed to _Apply is not used, so every hit
 * applies the full amount.
 */
using UnityEngine;


public class ChangeHeroProperty : HitEffect
{
    private Layout_ChangeHeroProperty _mLayout;
    /// <summary>
    /// Caches the layout cast the same way as the other hit effects; a null result is cast again on
    /// the next access.
    /// </summary>
    private Layout_ChangeHeroProperty _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_ChangeHeroProperty;
            }
            return _mLayout;
        }
    }

    public bool canOverlap
    {
        get { return _layout.canOverlap; }
    }

    public EffectPos fxPos
    {
        get { return _layout.fxPos; }
    }

    public GameObject fx
    {
        get { return _layout.fx; }
    }

    public HeroProperty property
    {
        get { return _layout.property; }
    }

    public int baseValue
    {
        get { return _layout.baseValue; }
    }

    public int deltaByLv
    {
        get { return _layout.deltaByLv; }
    }

    public int baseLifeTime
    {
        get { return _layout.baseLifeTime; }
    }

    public int lifeTimeByLv
    {
        get { return _layout.lifeTimeByLv; }
    }




    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // NoDuration immunity blocks the whole change, including the energy case.
        if (!IsImunityArmor(target, ImunityType.NoDuration))
        {
            if (target.state != HeroState.Dead)
            {
                // Example: baseValue -10, deltaByLv -5 and levelIndex 2 give -20.
                int delta = baseValue + deltaByLv * mHeroAction.levelIndex;
                if (property == HeroProperty.energy)
                {
                    // Energy has no lifetime here, so nothing in this method undoes the change
                    // later.
                    target.energy += delta;
                }
                else
                {
                    // Each hit adds a new component; the canOverlap value set below is passed
                    // through for HeroPropertyEffect to use.
                    HeroPropertyEffect effect = target.AddEffect<HeroPropertyEffect>();
                    effect.fxPos = fxPos;
                    effect.fx = fx;
                    // Lifetime is in hundredths: baseLifeTime 300, lifeTimeByLv 50 and levelIndex
                    // 2 give 4.0.
                    effect.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
                    effect.property = property;
                    effect.value = delta;

                    effect.isDestroyWhenHeroDie = true;

                    effect.actor = mHero;

                    effect.canOverlap = canOverlap;

                    effect.canChangeSingleToAoe = _layout.canChangeSingleToAoe;
                }



                if (!MatchManager.instance.isQuickly)
                {
                    // A zero delta shows nothing, and properties without a case here, energy
                    // included, never show text.
                    switch (property)
                    {
                        case HeroProperty.damage:
                            if (delta < 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Debuff, 
                                    "floating_text_dec_attack"));
                            }
                            else if (delta > 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Message, 
                                    "floating_text_inc_attack"));
                            }
                            break;
                        case HeroProperty.defence:
                            if (delta < 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Debuff, 
                                    "floating_text_dec_amor"));
                            }
                            else if (delta > 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Message, 
                                    "floating_text_inc_amor"));
                            }
                            break;
                        case HeroProperty.speedInGround:
                        case HeroProperty.speedInAir:
                        // Move speed and its animation-speed ratios share the same speed text.
                        case HeroProperty.animationSpeedRatioOfMoveSpeedInGround:
                        case HeroProperty.animationSpeedRatioOfMoveSpeedInAir:
                            if (delta < 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Debuff, 
                                    "floating_text_dec_speed"));
                            }
                            else if (delta > 0)
                            {
                                MatchManager.instance.PushFrameData(new FFloatText(target,
                                    FloatTextType.Message, 
                                    "floating_text_inc_speed"));
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

    }




    public override bool IsApplicable(Hero attacker, Hero target)
    {
        // Adds no condition of its own; legality comes entirely from the base class.
        return base.IsApplicable(attacker, target);
    }
}
