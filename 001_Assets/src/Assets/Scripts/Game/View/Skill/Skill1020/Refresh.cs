/*
 * Restores a live, hurt target to full health. `IsApplicable` rejects targets already at max
 * health.
 */
using UnityEngine;

public class Refresh : HitEffect
{
    Layout_Refresh _mLayout;
    Layout_Refresh _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Refresh;
            }
            return _mLayout;
        }
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        target.health = target.maxHealth;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return target.health < target.maxHealth 
            && base.IsApplicable(attacker, target);
    }

}
