/*
 * Picks a damage multiplier from a list of health-percentage bands matched against the target's
 * current health and applies it before the base damage step. A matching band can also show a text
 * above the hero running the effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class DamageByOppHealth : Damage {
    private Layout_DamageByOppHealth _mLayout;
    public DamageByOppHealth()
    {
    }

    private Layout_DamageByOppHealth _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_DamageByOppHealth;
            }
            return _mLayout;
        }
    }

    public List<HealthDamage> healthDamages { get { return _layout.healthDamages; } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        if (deltaHealth != 0)
        {
            // The percentage uses integer division and each band is inclusive at both ends. The
            // first matching band in list order wins, e.g. health 250 of 1000 gives 25 and matches
            // a band from 0 to 30.
            var healthDamage = healthDamages.Find(d => d.lowerHealthPercentage <= target.health * 100 / target.maxHealth && !(target.health * 100 / target.maxHealth > d.upperHealthPercentage));
            if (healthDamage != null)
            {
                // ratio is a percentage, so 150 turns -100 into -150.
                deltaHealth = deltaHealth * healthDamage.ratio / 100;
                if (!String.IsNullOrEmpty(healthDamage.floatText) && !MatchManager.instance.isQuickly)
                {
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.Text, healthDamage.floatText, true));
                }
            }
        }
        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
