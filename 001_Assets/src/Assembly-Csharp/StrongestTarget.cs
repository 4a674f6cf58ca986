/*
 * Picks the legal target with the highest attack. The -1 start lets any non-negative attack win,
 * the strict comparison keeps the first on ties, and an empty list returns null.
 */
using System.Collections.Generic;

public class StrongestTarget : TargetAI
{
    private Layout_StrongestTarget _mLayout;

    private Layout_StrongestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_StrongestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float highestAttack = -1f;
        foreach (Hero candidate in legalTargets)
        {
            if (candidate.attack > highestAttack)
            {
                highestAttack = candidate.attack;
                hero = candidate;
            }
        }
        return hero;
    }
}
