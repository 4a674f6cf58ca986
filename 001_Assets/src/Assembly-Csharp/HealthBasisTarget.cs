/*
 * Sorts the caller's legal list in place by ascending health and picks by rank: with upper set,
 * order counts from the top, otherwise from the bottom.
 */
using System;
using System.Collections.Generic;

public class HealthBasisTarget : TargetAI
{
    private Layout_HealthBasisTarget _mLayout;

    private Layout_HealthBasisTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_HealthBasisTarget;
            }
            return this._mLayout;
        }
    }

    public int order
    {
        get
        {
            return this._layout.order;
        }
    }

    public bool upper
    {
        get
        {
            return this._layout.upper;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        legalTargets.Sort((h1, h2) => (h1.health >= h2.health) ? ((h1.health <= h2.health) ? 0 : 1) : -1);
        Hero hero = null;
        // With five targets and order 2, upper takes index 3 (the second healthiest) and lower
        // takes index 1 (the second sickest).
        if (legalTargets.Count > this.order)
        {
            if (this.upper)
            {
                hero = legalTargets[legalTargets.Count - this.order];
            }
            else
            {
                hero = legalTargets[this.order - 1];
            }
        }
        else if (legalTargets.Count > 0)
        {
            // When the list holds order entries or fewer, upper falls back to index 0 (the lowest
            // health) and lower to the last entry (the highest).
            if (this.upper)
            {
                hero = legalTargets[0];
            }
            else
            {
                hero = legalTargets[legalTargets.Count - 1];
            }
        }
        return hero;
    }
}
