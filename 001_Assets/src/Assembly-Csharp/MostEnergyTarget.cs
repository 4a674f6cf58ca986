/*
 * Picks the legal target with the most energy. The -1 start lets any non-negative energy win, the
 * strict comparison keeps the first on ties, and an empty list returns null.
 */
using System.Collections.Generic;

public class MostEnergyTarget : TargetAI
{
    private Layout_MostEnergyTarget _mLayout;

    private Layout_MostEnergyTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_MostEnergyTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float mostEnergy = -1f;
        foreach (Hero candidate in legalTargets)
        {
            if (candidate.energy > mostEnergy)
            {
                mostEnergy = candidate.energy;
                hero = candidate;
            }
        }
        return hero;
    }
}
