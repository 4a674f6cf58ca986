/*
 * Picks the legal target with the lowest health. The infinite start lets the first target win
 * initially, the strict comparison keeps the earliest on ties, and an empty list returns null.
 */
using System.Collections.Generic;

public class SickestTarget : TargetAI
{
    private Layout_SickestTarget _mLayout;

    private Layout_SickestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_SickestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero result = null;
        float lowestHealth = float.PositiveInfinity;
        foreach (Hero hero in legalTargets)
        {
            if (hero.health < lowestHealth)
            {
                lowestHealth = hero.health;
                result = hero;
            }
        }
        return result;
    }
}
