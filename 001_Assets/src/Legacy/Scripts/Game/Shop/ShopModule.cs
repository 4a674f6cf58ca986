using Basic.Managers.Helper;

// The shops: goods lists, buying, refreshing, coin exchange and the diamond recharge page.
public class ShopModule : BaseModule
{
    public ShopModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterProxy(new ShopProxy());
        facade.RegisterMediator(new ShopMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(ShopMediator.NAME);
        facade.RemoveProxy(ShopProxy.NAME);
    }
}
