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
        float num = -1f;
        foreach (Hero hero2 in legalTargets)
        {
            if (hero2.energy > num)
            {
                num = hero2.energy;
                hero = hero2;
            }
        }
        return hero;
    }
}
