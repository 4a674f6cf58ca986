/*
 * Picks the legal target with the lowest ratio of health to maxHealth.
 */
using System;
using System.Collections.Generic;

public class HealthRateWeakestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        // Only ratios below 1 can win, so when every candidate is at full health one is drawn at
        // random from the copied list instead.
        float lowestHealthRate = 1f;
        List<Hero> list = new List<Hero>();
        foreach (Hero candidate in legalTargets)
        {
            list.Add(candidate);
            if ((((float)candidate.health) / ((float)candidate.maxHealth)) < lowestHealthRate)
            {
                hero = candidate;
                lowestHealthRate = ((float)candidate.health) / ((float)candidate.maxHealth);
            }
        }
        if ((hero == null) && (list.Count > 0))
        {
            hero = list[this.mHero.Random(0, list.Count)];
        }
        return hero;
    }
}
