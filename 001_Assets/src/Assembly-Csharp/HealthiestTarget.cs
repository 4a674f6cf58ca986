/*
 * Picks the legal target with the highest health. The -1 start lets any non-negative health win,
 * the strict comparison keeps the first on ties, and an empty list returns null.
 */
using System.Collections.Generic;

public class HealthiestTarget : TargetAI
{
    private Layout_HealthiestTarget _mLayout;

    private Layout_HealthiestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_HealthiestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float highestHealth = -1f;
        foreach (Hero candidate in legalTargets)
        {
            if (candidate.health > highestHealth)
            {
                highestHealth = candidate.health;
                hero = candidate;
            }
        }
        return hero;
    }
}
