/*
 * Registers the EnchantingProxy and EnchantingMediator with the facade when the module starts, and
 * removes both by their NAME when it is disposed.
 */
using Basic.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using Basic.Manager;

public class EnchantingModule : BaseModule {
    public EnchantingModule() : base(null) {  }
    protected override void _Start() {
        facade.RegisterProxy(new EnchantingProxy());
        facade.RegisterMediator(new EnchantingMediator());
    }
    protected override void _Dispose() {
        facade.RemoveProxy(EnchantingProxy.NAME);
        facade.RemoveMediator(EnchantingMediator.NAME);
    }
}
