/*
 * Base for splash-target finders. On awake it reads its Layout_ActionTarget and wraps the layout's
 * legal-target settings in a LegalTargetTypeAdjust. Subclasses implement _GetCollaterals, usually
 * by filtering Hero.allHeros through IsConfirmTarget, and callers reach that through
 * GetCollaterals.
 */
using System.Collections.Generic;

public abstract class ActionTarget : MatchBehavior
{
    private Layout_ActionTarget _aActionTarget;
    private LegalTargetTypeAdjust _legalAdjust;
    private Hero _mHero;

    public Layout_ActionTarget layout
    {
        get
        {
            return this._aActionTarget;
        }
    }

    public float mHitInterval
    {
        get
        {
            return ((float)this.layout.hitInterval) * 0.01f;
        }
    }

    public LegalTargetTypeAdjust legalTargetType
    {
        get
        {
            return this._legalAdjust;
        }
    }

    public Hero mHero
    {
        get
        {
            if (this._mHero == null)
            {
                // The owning hero sits on the parent match object, not on this one.
                this._mHero = base.matchObject.parent.GetComponent<Hero>();
            }
            return this._mHero;
        }
    }

    protected override void _Awake()
    {
        base._Awake();
        // Subclasses cast this same component to their own layout type, so the object must carry
        // the matching layout subclass.
        this._aActionTarget = base.gameObject.GetComponent<Layout_ActionTarget>();
        this._legalAdjust = new LegalTargetTypeAdjust(this.layout.legalTargetType);
    }

    protected abstract List<Hero> _GetCollaterals(Hero target);

    public virtual bool IsLegalTarget(Hero target)
    {
        // A target carrying an Unreachable component is rejected whatever the side, state and
        // template rules say.
        return (this.legalTargetType.IsLegal(this.mHero, target) && target.GetComponent<Unreachable>() == null);
    }

    public virtual bool IsConfirmTarget(Hero preferredTarget, Hero target)
    {
        // Unlike IsLegalTarget, the side rule here is judged against the preferred target's team
        // instead of the attacker's.
        return (this.legalTargetType.IsLegalByPreferredTarget(this.mHero, preferredTarget, target) && target.GetComponent<Unreachable>() == null);
    }

    public List<Hero> GetCollaterals(Hero target)
    {
        return this._GetCollaterals(target);
    }

    protected override void _Destroy()
    {
        this._mHero = null;
    }
}
