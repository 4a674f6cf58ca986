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
        float num = -1f;
        foreach (Hero hero2 in legalTargets)
        {
            if (hero2.baseIntelligence > num)
            {
                num = hero2.baseIntelligence;
                hero = hero2;
            }
        }
        return hero;
    }
}
