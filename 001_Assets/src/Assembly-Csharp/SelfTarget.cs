/*
 * Always returns the action's own hero and ignores the legal list, but TargetAI still returns null
 * first when that list is empty.
 */
using System.Collections.Generic;

public class SelfTarget : TargetAI
{
    private Layout_SelfTarget _mLayout;

    private Layout_SelfTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_SelfTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return this.mHeroAction.mHero;
    }
}
