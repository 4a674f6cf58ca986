using System;
using System.Collections.Generic;

public class HealthRateWeakestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float num = 1f;
        List<Hero> list = new List<Hero>();
        foreach (Hero hero2 in legalTargets)
        {
            list.Add(hero2);
            if ((((float)hero2.health) / ((float)hero2.maxHealth)) < num)
            {
                hero = hero2;
                num = ((float)hero2.health) / ((float)hero2.maxHealth);
            }
        }
        if ((hero == null) && (list.Count > 0))
        {
            hero = list[this.mHero.Random(0, list.Count)];
        }
        return hero;
    }
}
