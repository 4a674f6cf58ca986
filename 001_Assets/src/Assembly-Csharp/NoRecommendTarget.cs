/*
 * Collects the preferred target and every other hero passing IsConfirmTarget, dropping any whose
 * template ID appears in the layout's recommendTarget list.
 */
using System;
using System.Collections.Generic;

public class NoRecommendTarget : ActionTarget
{
    private Layout_NoRecommendTarget _mLayout;

    private Layout_NoRecommendTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_NoRecommendTarget;
            }
            return this._mLayout;
        }
    }

    private List<int> _recommendTarget
    {
        get
        {
            return this._layout.recommendTarget;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
        List<Hero> others = Hero.allHeros.FindAll((Hero h) => base.IsConfirmTarget(target, h) && h != target);
        // The target is checked separately so that, when kept, it always comes first; the others
        // follow in Hero.allHeros order.
        if (!this._recommendTarget.Contains(target.baseData.tplID))
        {
            collaterals.Add(target);
        }
        collaterals.AddRange(others.FindAll((Hero it) => !this._recommendTarget.Contains(it.baseData.tplID)));
        return collaterals;
    }
}
