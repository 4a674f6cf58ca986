/*
 * Picks the legal target with the highest baseIntelligence. The -1 start lets any non-negative
 * value win, the strict comparison keeps the first on ties, and an empty list gives null.
 */
using System.Collections.Generic;

public class IntelligencestTarget : TargetAI
{
    private Layout_IntelligencestTarget _mLayout;

    private Layout_IntelligencestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_IntelligencestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float highestIntelligence = -1f;
        foreach (Hero candidate in legalTargets)
        {
            if (candidate.baseIntelligence > highestIntelligence)
            {
                highestIntelligence = candidate.baseIntelligence;
                hero = candidate;
            }
        }
        return hero;
    }
}
