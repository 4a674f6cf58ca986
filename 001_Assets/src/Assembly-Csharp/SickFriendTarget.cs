/*
 * Picks the lowest-health legal target that shares the acting hero's teamID; ties keep the first,
 * and null comes back when no target shares the team.
 */
using System.Collections.Generic;

public class SickFriendTarget : TargetAI
{
    private Layout_SickFriendTarget _mLayout;

    private Layout_SickFriendTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_SickFriendTarget;
            }
            return this._mLayout;
        }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero mHero = this.mHeroAction.mHero;
        Hero result = null;
        // The infinite start lets any health win once the team test passes.
        float lowestHealth = float.PositiveInfinity;
        foreach (Hero hero in legalTargets)
        {
            if (mHero.teamID == hero.teamID && hero.health < lowestHealth)
            {
                lowestHealth = hero.health;
                result = hero;
            }
        }
        return result;
    }
}
