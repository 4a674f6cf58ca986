/// <summary>
/// Base for effects attached to a hero action; it lazily caches the Hero and HeroAction components
/// on the same game object and drops both references on destroy, before the base teardown runs.
/// </summary>
public abstract class ActionEffect : MatchBehavior
{
    private HeroAction _mHeroAction;
    private Hero _mHero;

    protected Hero mHero
    {
        get
        {
            if (this._mHero == null)
            {
                this._mHero = base.GetComponent<Hero>();
            }
            return this._mHero;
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

    protected override void _Destroy()
    {
        this._mHeroAction = null;
        this._mHero = null;
        base._Destroy();
    }
}
