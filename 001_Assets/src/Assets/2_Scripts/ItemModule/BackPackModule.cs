/*
 * Module life cycle for the backpack: _Start registers the mediator, the proxy and four command
 * names that all map to BackPackCmd. _Dispose removes the same items by name.
 */
using UnityEngine;
using Basic.Managers.Helper;
using Basic.Managers;
using PureMVC;
using PureMVC.Patterns;

public class BackPackModule : BaseModule
{
    public BackPackModule() : base(null) { }

    protected override void _Start()
    {

        facade.RegisterMediator(new BackPackMediator());
        // Registering the proxy runs its OnRegister, which starts the network and item-event
        // listeners.
        facade.RegisterProxy(new BackPackProxy());
        facade.RegisterCommand(BackPackCmd.NAME, typeof(BackPackCmd));
        facade.RegisterCommand("arrange_backpack", typeof(BackPackCmd));
        facade.RegisterCommand("sell_goods", typeof(BackPackCmd));
        facade.RegisterCommand("use_goods", typeof(BackPackCmd));
    }

    protected override void _Dispose()
    {

        facade.RemoveMediator(BackPackMediator.NAME);
        facade.RemoveProxy(BackPackProxy.NAME);
        facade.RemoveCommand(BackPackCmd.NAME);
        facade.RemoveCommand("arrange_backpack");
        facade.RemoveCommand("sell_goods");
        facade.RemoveCommand("use_goods");
    }
}
