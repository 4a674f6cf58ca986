/*
 * Module lifecycle for the super lottery: _Start registers a new SuperLotteryProxy, then the
 * SuperLotteryMediator, with the facade. _Dispose removes them by NAME in reverse order, mediator
 * first.
 */
using UnityEngine;
using Basic;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Manager;
using Basic.Managers;
using Basic.Managers.Helper;

public class SuperLotteryModule : BaseModule 
{
    public SuperLotteryModule() : base() { }
    protected override void _Start()
    {
        facade.RegisterProxy(new SuperLotteryProxy());
        facade.RegisterMediator(new SuperLotteryMediator());
    }
    protected override void _Dispose()
    {
        facade.RemoveMediator(SuperLotteryMediator.NAME);
        facade.RemoveProxy(SuperLotteryProxy.NAME);
    }
}
