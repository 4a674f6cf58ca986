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
        float num = -1f;
        foreach (Hero hero2 in legalTargets)
        {
            if (hero2.health > num)
            {
                num = hero2.health;
                hero = hero2;
            }
        }
        return hero;
    }
}
