/*
 * On start, registers the Lost-QTE mediator and proxy with the facade; on dispose, removes both by
 * their NAME keys.
 */
using Basic.Managers;
using Basic.Managers.Helper;

public class LostQteModule : BaseModule
{
    public LostQteModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new LostQteMediator());
        facade.RegisterProxy(new LostQteProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LostQteMediator.NAME);
        facade.RemoveProxy(LostQteProxy.NAME);
    }
}
