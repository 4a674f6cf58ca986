/*
 * On start, wires the lottery mediator, proxy and three command mappings into the facade; on
 * dispose, removes the same ones by name. All three notes map to LotteryCmd, which branches on the
 * name.
 */
using UnityEngine;

public class LotteryModule : Basic.Managers.Helper.BaseModule
{
    public LotteryModule()
        : base(null)
    {
        
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new LotteryMediator());
        // Registering the proxy triggers its OnRegister, which starts listening for purchase
        // replies.
        facade.RegisterProxy(new LotteryProxy());
        facade.RegisterCommand(Notes.GET_LOTTERY_DATA, typeof(LotteryCmd));
        facade.RegisterCommand(Notes.BUY_LOTTERY_GOODS, typeof(LotteryCmd));
        facade.RegisterCommand(Notes.GET_INTERSTELLAR_LOTTERY_DATE, typeof(LotteryCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LotteryMediator.Name);
        facade.RemoveProxy(LotteryProxy.NAME);
        facade.RemoveCommand(Notes.GET_LOTTERY_DATA);
        facade.RemoveCommand(Notes.BUY_LOTTERY_GOODS);
        facade.RemoveCommand(Notes.GET_INTERSTELLAR_LOTTERY_DATE);
    }
}
