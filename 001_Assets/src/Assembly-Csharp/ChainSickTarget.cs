/*
 * Builds a chain that starts at the preferred target and then repeatedly links the lowest-health
 * hero among those passing IsConfirmTarget, up to chainedNumber heroes in total.
 */
using System.Collections.Generic;

public class ChainSickTarget : ActionTarget
{
    private Layout_ChainSickTarget _mLayout;

    private Layout_ChainSickTarget _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = base.layout as Layout_ChainSickTarget;
            }
            return this._mLayout;
        }
    }

    public int chainedNumber
    {
        get
        {
            return this._layout.chainedNumber;
        }
    }

    public bool canBack
    {
        get
        {
            return this._layout.canBack;
        }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> chain = new List<Hero>();
        chain.Add(target);
        Hero last = target;
        Hero sickest = null;
        int lowestHealth = int.MaxValue;
        // The preferred target is left out of the candidates so it cannot be linked again straight
        // away.
        List<Hero> candidates = Hero.allHeros.FindAll((Hero h) => base.IsConfirmTarget(target, h) && h != target);
        // The loop starts at 1 because the target already fills the first slot, so a chainedNumber
        // of 1 or less returns only the target.
        for (int i = 1; i < this.chainedNumber; i++)
        {
            foreach (Hero candidate in candidates)
            {
                // The strict comparison keeps the earliest hero in list order when health is tied.
                if (candidate.health < lowestHealth)
                {
                    sickest = candidate;
                    lowestHealth = candidate.health;
                }
            }
            if (sickest == null)
            {
                break;
            }
            candidates.Remove(sickest);
            if (this.canBack)
            {
                // With canBack the previous link becomes eligible again; after B is linked, the
                // target can return if its health is now the lowest. The loop stops early once no
                // candidates remain.
                candidates.Add(last);
            }
            chain.Add(sickest);
            last = sickest;
            lowestHealth = int.MaxValue;
            sickest = null;
        }
        return chain;
    }
}
