/*
 * Collects splash targets centred on a point a fixed distance ahead of the attacker in its facing
 * direction. A hero is kept when its x is strictly within the radius of that point and it passes
 * IsConfirmTarget against the preferred target. Both layout values are in hundredths of a unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOEFixDistanceTarget : ActionTarget
{
    private Layout_AOEFixDistanceTarget _mLayout;

    private Layout_AOEFixDistanceTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_AOEFixDistanceTarget;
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
            return ((float)this.radius) * 0.01f;
        }
    }

    public int distance
    {
        get
        {
            return this._layout.distance;
        }
    }

    private float _distance
    {
        get
        {
            return ((float)this.distance) * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        float fixX = this.mHero.position.x;
        // Example: an attacker at x 1 facing left with distance 300 gives a centre of -2, and
        // radius 250 then keeps heroes with x strictly between -4.5 and 0.5.
        fixX += this._distance * (this.mHero.isFacingRight ? 1 : -1);
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach(delegate(Hero h)
        {
            if ((Mathf.Abs((float)(h.position.x - fixX)) < this._radius) && base.IsConfirmTarget(target, h))
            {
                collaterals.Add(h);
            }
        });
        return collaterals;
    }
}
