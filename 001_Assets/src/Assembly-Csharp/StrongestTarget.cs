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
        float num = -1f;
        foreach (Hero hero2 in legalTargets)
        {
            if (hero2.attack > num)
            {
                num = hero2.attack;
                hero = hero2;
            }
        }
        return hero;
    }
}
