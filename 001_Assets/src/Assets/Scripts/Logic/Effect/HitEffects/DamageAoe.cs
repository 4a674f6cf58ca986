/*
 * Spreads a Damage hit to the living heroes near the struck target and runs the full base damage
 * pipeline once for each of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageAoe : Damage
{
    private Layout_DamageAoe _mLayout;

    public DamageAoe()
    {
    }

    private Layout_DamageAoe _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_DamageAoe;
            }
            return _mLayout;
        }
    }

    private float _radius
    {
        // Radius is configured in hundredths, so 150 means 1.5.
        get { return _layout.radius * 0.01f; }
    }

    protected override void _Apply(Hero attacker,Hero target, int discount)
    {
        var targets = new List<Hero>();
        // Only the horizontal distance is measured, and the struck target itself can qualify.
        // Heroes flagged isRealMine are not collected, and ConfirmTargets then narrows the list.
        Hero.allHeros.ForEach(
            h => { if (Mathf.Abs(h.position.x - target.position.x) < _radius && h.state != HeroState.Death && !h.isRealMine) targets.Add(h); }
            );
        targets = mHeroAction.ConfirmTargets(targets);

        foreach (var t in targets)
        {
            // Each target goes through its own dodge and crit rolls.
            base._Apply(attacker,t, discount);
        }
    }
}
