/*
 * Picks a legal target at random using the hero's Random; TargetAI calls this only with a
 * non-empty list, which the indexing needs.
 */
using System;
using System.Collections.Generic;

public class RandomTarget : TargetAI
{
    private Layout_RandomTarget _mLayout;

    private Layout_RandomTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_RandomTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return legalTargets[this.mHero.Random(0, legalTargets.Count)];
    }
}
