/*
 * Collects splash targets centred on the attacking hero: every hero in Hero.allHeros whose x lies
 * within the radius of the attacker's x, inclusive, and that passes IsConfirmTarget against the
 * preferred target. Only x is compared, so depth and height are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOEAtkerCenterTarget : ActionTarget
{
    private Layout_AOEAtkerCenterTarget _mLayout;

    private Layout_AOEAtkerCenterTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_AOEAtkerCenterTarget;
            }
            return this._mLayout;
        }
    }

    private float _radius
    {
        get
        {
            // The layout radius is in hundredths of a unit, so 250 gives 2.5.
            return ((float)this._layout.radius) * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach(delegate(Hero h)
        {
            if ((Mathf.Abs((float)(h.position.x - this.mHero.position.x)) <= this._radius) && base.IsConfirmTarget(target, h))
            {
                collaterals.Add(h);
            }
        });
        return collaterals;
    }
}
