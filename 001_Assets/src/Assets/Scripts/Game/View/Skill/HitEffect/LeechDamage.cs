/*
 * A `Damage` subclass whose `_ApplyDamage` override just forwards to `Damage`, so its damage
 * equals `Damage`'s.
 */
using UnityEngine;

public class LeechDamage : Damage
{
    Layout_LeechDamage _mLayout;
    Layout_LeechDamage _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_LeechDamage;
            }
            return _mLayout;
        }
    }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        return base._ApplyDamage(attacker, target, deltaHealth);
    }

}
