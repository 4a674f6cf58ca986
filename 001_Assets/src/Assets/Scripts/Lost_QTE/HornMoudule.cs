/*
 * On start, registers the horn mediator and proxy with the facade; on dispose, removes both by
 * their NAME keys.
 */
using Basic.Managers;
using Basic.Managers.Helper;


public class HornMoudule : BaseModule
{
    public HornMoudule() : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterMediator(new HornMediator());
        facade.RegisterProxy(new HornProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(HornMediator.NAME);
        facade.RemoveProxy(HornProxy.NAME);
    }


   
}
