/*
 * Before normal `Damage`, the caster pays part of its own health. The rate is in units of 1/10000,
 * reduced per skill level, and is taken either from max health or from current health.
 */
using UnityEngine;

public class RushDamage : Damage
{
    Layout_RushDamage _mLayout;
    Layout_RushDamage _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_RushDamage;
            }
            return _mLayout;
        }
    }

    public int baseRate { get { return _layout.baseRate; } }
    public int rateDesByLv { get { return _layout.rateDesByLv; } }
    public bool useMaxHealthy { get { return _layout.useMaxHealth; } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        int subHealth = 0;
        if (useMaxHealthy)
        {
            // For example, baseRate 1000, rateDesByLv 50 and level 4 give 800/10000 = 8%; with
            // 2000 max health that is 160. The result is truncated to int.
            subHealth = (int)((baseRate - rateDesByLv * mHeroAction.levelIndex) / 10000f * mHero.maxHealth);
            // Only the max-health mode clamps the cost so the caster keeps at least 1 HP.
            if (subHealth >= mHero.health)
            {
                subHealth = mHero.health - 1;  // HP至少有1
            }
        }
        else
        {
            subHealth = (int)((baseRate - rateDesByLv * mHeroAction.levelIndex) / 10000f * mHero.health);
        }
        // The cost is taken from `mHero`, the hero owning this component, not from the `attacker`
        // argument.
        mHero.health -= subHealth;

        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.HP, -subHealth, false));
        }

        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
