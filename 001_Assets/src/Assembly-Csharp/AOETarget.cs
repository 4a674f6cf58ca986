/*
 * Collects splash targets centred on the preferred target itself: each hero whose x is strictly
 * less than the radius from the target's x and that passes IsConfirmTarget. The target is included
 * when it passes and the radius is positive.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOETarget : ActionTarget
{
    private Layout_AOETarget _mLayout;

    private Layout_AOETarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_AOETarget;
            }
            return this._mLayout;
        }
    }

    public int radius
    {
        get
        {
            return this._layout.radius;
        }
    }

    private float _radius
    {
        get
        {
            // Stored in hundredths, so 150 means 1.5 units.
            return ((float)this.radius) * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach(delegate(Hero h)
        {
            if ((Mathf.Abs((float)(h.position.x - target.position.x)) < this._radius) && base.IsConfirmTarget(target, h))
            {
                collaterals.Add(h);
            }
        });
        return collaterals;
    }
}
