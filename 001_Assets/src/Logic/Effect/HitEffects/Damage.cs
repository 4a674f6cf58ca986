/*
 * Deals a physical or magic hit and serves as the base for the other damage effects. _Apply checks
 * the target's ImunityArmor components, computes raw damage from attack or magic against defense
 * or anti-magic, rolls dodge and crit, negates and discounts the value, and passes it through each
 * DefendEffect on the target. It then calls the virtual _ApplyDamage, which subclasses override to
 * rescale the value before calling back here. _ApplyDamage interrupts big hits, changes health,
 * handles physical lifesteal and energy, and grants kill energy; its return value drives the
 * floating text and mHero's hurtOther.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Damage : HitEffect
{
    private Layout_Damage _mLayout;
    public Damage()
    {
    }

    private Layout_Damage _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Damage;
            }
            return _mLayout;
        }
    }

    public bool isMagic { get { return _layout.isMagic; } }

    public int baseAttachAttack { get { return _layout.baseAttachAttack; } }

    public int attachAttackByLv { get { return _layout.attachAttackByLv; } }

    public int baseModulus { get { return _layout.baseModulus; } }

    public int modulusByLv { get { return _layout.modulusByLv; } }

    public int killEnergyInc { get { return _layout.killEnergyInc; } }

    public int animationPossible { get { return _layout.animationPossible; } }

    public AudioClip hurtSFX { get { return _layout.hurtSFX; } }

    public string sHurtSFX { get { return _layout.sHurtSFX; } }

    private float coefficient
    {
        // The coefficient is in ten-thousandths, so baseModulus 10000 means 1.0 times the raw
        // damage.
        get { return (this.baseModulus + this.modulusByLv * this.mHeroAction.levelIndex) / 10000f; }
    }


    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Negative attach values are only logged; the hit goes on.
        if (baseAttachAttack < 0 || attachAttackByLv < 0)
        {
            Debug.LogError("Err: " + mHero.dynamicData.tplID + " attach attack in " + name + " is negative");
        }

        bool isImunity = false;
        bool isImunity1 = false;
        ImunityType imunityType = isMagic ? ImunityType.Magic : ImunityType.Phy;
        List<ImunityArmor> imunityArmors = target.GetComponents<ImunityArmor>();
        // One armor is enough to set either flag. In the branches below, a matching-type immunity
        // takes precedence over no-duration.
        foreach (var imunityArmor in imunityArmors)
        {
            isImunity = isImunity || imunityArmor.IsImunity(imunityType);
            isImunity1 = isImunity1 || imunityArmor.isNoDuration;
        }

        if (isImunity)
        {
            // Immune targets take no damage and get no hurt animation; only a text is shown, and
            // only outside quick mode.
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Text,
                    isMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity"));
            }
        }
        else if (isImunity1)
        {
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Text, "0"));
            }
        }
        else
        {
            int healthDelta = 0;
            bool isCrit = false;
            bool miss = false;
            if (isMagic)
            {
                int realMagic = Change(HeroProperty.Magic, attacker.magic);
                // Penetration can lower resistance to zero but not below it.
                float realAntiMagic = Mathf.Max(0, target.antiMagic - attacker.magicPen);
                // Resistance R removes the share R / (R + level × 2 + 6.7), using mHero's level.
                // E.g. magic 100 plus attach 20, R 10 and level 10 give 10 / 36.7 ≈ 0.27, so 120 ×
                // 0.73 × coefficient 1.0 truncates to 87.
                healthDelta =
                    (int)
                        ((realMagic + baseAttachAttack + mHeroAction.levelIndex * attachAttackByLv) *
                         (1 - realAntiMagic / (realAntiMagic + mHero.dynamicData.level * 2 + 6.7f)) * coefficient);
                // Magic hits have no dodge roll. Crit is a straight percentage roll against
                // magicCrit and doubles the value.
                if (mHero.Random(0, 100) < attacker.magicCrit)
                {
                    isCrit = true;
                    healthDelta *= 2;
                }
                
            }
            else
            {
                int realAttack = Change(HeroProperty.Attack, attacker.attack);
                float realDefense = Mathf.Max(0, target.defense - attacker.phyPen);
                healthDelta =
                    (int)((realAttack + baseAttachAttack + mHeroAction.levelIndex * attachAttackByLv) * (1 - realDefense / (realDefense + mHero.dynamicData.level * 2 + 6.7f)) * coefficient);
                // Dodge chance in percent is realDodge × 100 / (realDodge + 60) in integer math,
                // so 40 dodge gives 40% and the chance stays below 100.
                int realDodge = Mathf.Max(0, target.dodge - attacker.hitRate);
                if (mHero.Random(0, 100) < realDodge * 100 / (realDodge + 60))
                {
                    miss = true;
                    healthDelta *= 0;
                }
                else if (mHero.Random(0, 100) < attacker.phyCrit * 100 / (target.dynamicData.level * 3.5f + attacker.phyCrit + 80f))
                {                
                    // Crit is rolled only after a failed dodge. The chance is phyCrit × 100 /
                    // (target level × 3.5 + phyCrit + 80), so phyCrit 40 against level 10 gives
                    // about 25.8%.
                    isCrit = true;
                    healthDelta *= 2;
                }
            }

            // From here damage is negative, and discount acts as a percentage, so 87 at discount
            // 80 becomes -69.
            healthDelta = -healthDelta * discount / 100;

            //------守护光环减伤-----------
            List<DefendEffect> defendEffects = target.GetComponents<DefendEffect>();
            // DefendEffects run in component order, each receiving the previous result, before any
            // subclass rescaling in _ApplyDamage.
            foreach (DefendEffect defendEffect in defendEffects)
            {
                healthDelta = defendEffect.Change(healthDelta,attacker,isMagic);
            }
            //--------end---------

            healthDelta = _ApplyDamage(attacker, target, healthDelta);

            // The value returned by _ApplyDamage, not the pre-rescaled one, decides the text shown
            // and what hurtOther adds.
            if (healthDelta < 0)
            {
                if (isCrit)
                {
                    if (!MatchManager.instance.isQuickly)
                    {
                        MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.CritHealthDelta, healthDelta,
                            isMagic));
                    }
                    if (!MatchManager.instance.isQuickly)
                    {
                        MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.Text, "floating_text_crit"));
                    }
                    
                }
                else
                {
                    if (!MatchManager.instance.isQuickly)
                    {
                        MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HealthDelta, healthDelta,
                            isMagic));
                    }
                }

                mHero.dynamicData.other.hurtOther -= healthDelta;
            }
            else
            {
                if (miss)
                {
                    if (!MatchManager.instance.isQuickly)
                    {
                        MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Text, "floating_text_dodge"));
                    }
                }
            }
        }
    }

    protected virtual int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        // A hit interrupts only if it exceeds animationPossible percent of maxHealth (over 100 for
        // 1000 and 10). The target must also have no action, or a cancelable one that this action
        // may cancel, and a super action can be cancelled only by another super action.
        if (-deltaHealth > target.maxHealth * animationPossible / 100 //伤害大于可打断中断值
                &&  (target.mAction == null || (target.mAction.canBeCanceled && mHeroAction.canCancelOther && (mHeroAction.isSuperAction || !target.mAction.isSuperAction)))
            )
        {
            if (target.mAction != null)
            {
                target.mAction.forceQuit = true;
            }
            // The hurt animation and sound are skipped for petrified or frozen targets, targets in
            // the Battle state, and dead targets.
            if (!target.ExistStateEffect(typeof(InPetrifaction), typeof(Frozen)) && target.state != HeroState.Battle
                && target.state != HeroState.Death)
            {
                target.SetAnimation(HeroAnimation.Hurt, false);
                _PlayHurtSFX(); 
            } 
        }

        if (deltaHealth != 0)
        {
            target.PlayHurtFX();

            if (isMagic)
            {
                target.health += deltaHealth;
            }
            else
            {
                // Lifesteal uses the change actually recorded in target.health. With vampire 40,
                // the attacker heals 40 / 200 of a 100-point loss, which is 20 in integer math.
                int delta = target.health;
                target.health += deltaHealth;
                attacker.health += (delta - target.health) * mHero.vampire / (mHero.vampire + 160);
                attacker.ShowAddHealth((delta - target.health) * mHero.vampire / (mHero.vampire + 160));
            }
            // Energy grows with the share of maxHealth lost, e.g. 100 of 1000 with maxEnergy 1000
            // and cMpByDamage 1 gives 100.
            target.energy +=
                (int)
                    (target.maxEnergy * target.aHero.cMpByDamage * Mathf.Abs(deltaHealth) /
                     target.maxHealth);
        }

        // Kill energy is granted when health is at or below zero after this step and the target
        // has no OnDieResurrect component.
        if (target.health <= 0 && target.GetComponent<OnDieResurrect>() == null)
        {
            attacker.energy += killEnergyInc;
            if (mHero.isRealMine && !MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FFloatText(attacker, FloatTextType.Text, "floating_text_kill_energy", killEnergyInc.ToString()));
            }
        }
        return deltaHealth;
    }

    private void _PlayHurtSFX()
    {
        if (!MatchManager.instance.isQuickly)
        {
            // A directly assigned clip takes precedence over the named clip looked up through
            // Audio.GetClip.
            if (hurtSFX != null)
            {
                MatchManager.instance.PushFrameData(new FSFX(hurtSFX));
            }
            else if(!String.IsNullOrEmpty(sHurtSFX))
            {
                MatchManager.instance.PushFrameData(new FSFX(Audio.GetClip(sHurtSFX, true)));
            }
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        // The attacker's attack must be positive for either damage kind.
        return attacker.attack > 0 && base.IsApplicable(attacker, target);
    }
}
