/*
 * Registers HeroProxy and HeroMediator with the shared facade when the module starts, and removes
 * both by name when it is disposed.
 */
using Basic.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class HeroModule : BaseModule
{
    public HeroModule()
        : base(null)
    {
    }
    protected override void _Start()
    {
        BaseModule.facade.RegisterProxy(new HeroProxy());
        BaseModule.facade.RegisterMediator(new HeroMediator());

    }

    protected override void _Dispose()
    {
        BaseModule.facade.RemoveProxy(HeroProxy.NAME);
        BaseModule.facade.RemoveMediator(HeroMediator.NAME);

    }

}
