/*
 * Picks the legal target nearest the acting hero in 3D. The Hero on this game object is set aside
 * and drawn at random from the set-aside list only when no other target exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NearestTarget : TargetAI
{
    private Layout_NearestTarget _mLayout;

    private Layout_NearestTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_NearestTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero result = null;
        // The infinite start means the first other target always wins the first comparison; ties
        // keep the earliest.
        float minDistance = float.PositiveInfinity;
        List<Hero> list = new List<Hero>();
        foreach (Hero hero in legalTargets)
        {
            if (hero == base.GetComponent<Hero>())
            {
                list.Add(hero);
            }
            else
            {
                float distance = Vector3.Distance(hero.position, this.mHero.position);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    result = hero;
                }
            }
        }
        if (result == null && list.Count > 0)
        {
            result = list[this.mHero.Random(0, list.Count)];
        }
        return result;
    }
}
