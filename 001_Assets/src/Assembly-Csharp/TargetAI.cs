/*
 * Base for single-target choosers: the public GetPreferredTarget and GetPreferredTargets fetch
 * legal targets from the sibling HeroAction and hand them to the subclass override. The layout,
 * and the LegalTargetTypeAdjust built from it, are cached lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class TargetAI : MatchBehavior
{
    private Layout_TargetAI _aTargetAI;
    private LegalTargetTypeAdjust _legalAI;
    private HeroAction _mHeroAction;

    public Layout_TargetAI layout
    {
        get
        {
            if (this._aTargetAI == null)
            {
                return this._aTargetAI = base.gameObject.GetComponent<Layout_TargetAI>();
            }
            return this._aTargetAI;
        }
    }

    public bool useLegalAI
    {
        get
        {
            return this.layout.useLegalAI;
        }
    }

    public LegalTargetTypeAdjust legalAI
    {
        get
        {
            if (this._legalAI == null)
            {
                this._legalAI = new LegalTargetTypeAdjust(this.layout.legalAI);
            }
            return this._legalAI;
        }
    }

    protected HeroAction mHeroAction
    {
        get
        {
            if (this._mHeroAction == null)
            {
                this._mHeroAction = base.GetComponent<HeroAction>();
            }
            return this._mHeroAction;
        }
    }

    protected Hero mHero
    {
        get
        {
            // This reads the field rather than mHeroAction, so it is null until mHeroAction has
            // been read once; both public entry points read it before calling the override.
            if (!(this._mHeroAction != null))
            {
                return null;
            }
            return this._mHeroAction.mHero;
        }
    }

    protected TargetAI()
    {
    }

    public Hero GetPreferredTarget()
    {
        List<Hero> allLegalTargets = this.mHeroAction.GetAllLegalTargets();
        // An empty legal list returns null without calling the override, so overrides may index
        // into the list.
        return allLegalTargets.Count <= 0 ? null : this.GetPreferredTarget(allLegalTargets);
    }

    public List<Hero> GetPreferredTargets(int count, bool canSameHero)
    {
        if (count < 1)
        {
            // A count below 1 is only logged; the loop then runs zero times and the empty result
            // is logged again below.
            Log.Error("错误：获取目标数量必须大于0");
        }
        List<Hero> list = new List<Hero>();
        List<Hero> allLegalTargets = this.mHeroAction.GetAllLegalTargets();
        for (int i = 0; i < count; i++)
        {
            if (allLegalTargets.Count <= 0)
            {
                break;
            }
            Hero preferredTarget = this.GetPreferredTarget(allLegalTargets);
            if (preferredTarget != null)
            {
                list.Add(preferredTarget);
            }
            // Without canSameHero each pick is removed, so count 3 with two legal targets yields
            // two heroes. With canSameHero, an override that always makes the same choice returns
            // that hero count times.
            if (!canSameHero)
            {
                allLegalTargets.Remove(preferredTarget);
            }
        }
        if (list.Count < 1)
        {
            Log.Debug(string.Concat(new object[] { "未获取到攻击目标: Action(", this.mHeroAction, "), ID(", this.mHero.dynamicData.id, "), TplID(", this.mHero.dynamicData.tplID, ")" }));
        }
        return list;
    }

    protected override void _Destroy()
    {
        this._mHeroAction = null;
    }

    protected abstract Hero GetPreferredTarget(List<Hero> legalTargets);
}
