/*
 * Picks the legal target farthest from the acting hero in full 3D distance, keeping the first one
 * on ties.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarthestTarget : TargetAI
{
    private Layout_FarthestTarget _mLayout;

    private Layout_FarthestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_FarthestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero hero = null;
        // Because the search starts at 0 with a strict comparison, a target at exactly the hero's
        // position is never chosen, so all-zero distances return null.
        float maxDistance = 0f;
        foreach (Hero target in legalTargets)
        {
            float distance = Vector3.Distance(target.position, this.mHero.position);
            if (distance > maxDistance)
            {
                maxDistance = distance;
                hero = target;
            }
        }
        return hero;
    }
}
