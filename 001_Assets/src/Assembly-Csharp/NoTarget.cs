/*
 * Always prefers no hero, so GetPreferredTarget returns null and GetPreferredTargets returns an
 * empty list.
 */
using System.Collections.Generic;

public class NoTarget : TargetAI
{
    private Layout_NoTarget _mLayout;

    private Layout_NoTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_NoTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return null;
    }
}
