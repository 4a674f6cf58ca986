/*
 * Picks the legal target with the lowest non-zero attack. Heroes with zero attack are set aside,
 * and one of them is drawn at random only when no other target exists.
 */
using System;
using System.Collections.Generic;

public class WeakestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        float lowestAttack = float.PositiveInfinity;
        List<Hero> list = new List<Hero>();
        foreach (Hero candidate in legalTargets)
        {
            if (candidate.attack == 0f)
            {
                list.Add(candidate);
            }
            else if (candidate.attack < lowestAttack)
            {
                lowestAttack = candidate.attack;
                hero = candidate;
            }
        }
        if (hero == null && list.Count > 0)
        {
            hero = list[this.mHero.Random(0, list.Count)];
        }
        return hero;
    }
}
