/*
 * Scales a Damage hit by the target's health fraction before the base damage step. It uses current
 * health normally and missing health when isInversely is set.
 */
using UnityEngine;

public class DamageByHealth : Damage
{
    private Layout_DamageByHealth _mLayout;
    public DamageByHealth()
    {
    }

    private Layout_DamageByHealth _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_DamageByHealth;
            }
            return _mLayout;
        }
    }

    public bool isInversely { get { return _layout.isInversely; } }

    public int baseMagnify { get { return _layout.baseMagnify; } }

    public int magnifyByLv { get { return _layout.magnifyByLv; } }

    private float magnify
    {
        // The value is in ten-thousandths, so 5000 means at most +50%.
        get { return (this.baseMagnify + this.magnifyByLv * this.mHeroAction.levelIndex) / 10000f; }
    }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        // Zero damage is left unchanged, which also skips the division by maxHealth.
        if (deltaHealth != 0)
        {
            if (isInversely)
            {
                deltaHealth = (int)(deltaHealth + deltaHealth * magnify * (target.maxHealth - target.health) / target.maxHealth);
            }
            else
            {
                // Example: -100 damage, magnify 0.5 and health 800 of 1000 give -100 - 40 = -140.
                // The inverse branch would use 200 of 1000 and give -110.
                deltaHealth = (int)(deltaHealth + deltaHealth * magnify * target.health / target.maxHealth);
            }
        }
        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
