using System;
using System.Collections.Generic;

public class WeakestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float num = float.PositiveInfinity;
        List<Hero> list = new List<Hero>();
        foreach (Hero hero2 in legalTargets)
        {
            if (hero2.attack == 0f)
            {
                list.Add(hero2);
            }
            else if (hero2.attack < num)
            {
                num = hero2.attack;
                hero = hero2;
            }
        }
        if (hero == null && list.Count > 0)
        {
            hero = list[this.mHero.Random(0, list.Count)];
        }
        return hero;
    }
}
