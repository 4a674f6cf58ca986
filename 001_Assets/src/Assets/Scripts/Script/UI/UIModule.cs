/*
 * Registers `UIProxy` and `UIMediator` on start and removes both by their `NAME` values on
 * dispose, so `_Start` must have run before `_Dispose`.
 */
using PureMVC.Patterns;
using Basic.Managers.Helper;

public class UIModule : BaseModule
{
    public UIModule()
        :base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new UIProxy());
        facade.RegisterMediator(new UIMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(UIProxy.NAME);
        facade.RemoveMediator(UIMediator.NAME);
    }
}
