/*
 * Module entry for the formation screen. _Start registers the proxy, built from the
 * MutualFormation passed as module data, before the mediator, because the mediator's OnRegister
 * reads proxy.type. _Dispose removes them in reverse order.
 */
using Basic.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class FormationModule : BaseModule
{
    public FormationModule():base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new FormationProxy(_data as MutualFormation));
        facade.RegisterMediator(new FormationMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(FormationMediator.NAME);
        facade.RemoveProxy(FormationProxy.NAME);
    }
}
