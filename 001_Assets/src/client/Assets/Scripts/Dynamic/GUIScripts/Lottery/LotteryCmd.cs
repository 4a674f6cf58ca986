/*
 * Routes the three lottery notifications that LotteryModule registers to the matching LotteryProxy
 * request. For BUY_LOTTERY_GOODS the body must be a boxed int, or the cast throws.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Basic.Managers;
using NetProtocol;

public class LotteryCmd:SimpleCommand 
{
    public static string NAME = "LotteryCmd";

    public override void Execute(INotification notification)
    {
        var proxy = Facade.RetrieveProxy(LotteryProxy.NAME) as LotteryProxy;
        switch (notification.Name)
        {
            case Notes.GET_LOTTERY_DATA:
                proxy.GetLotteryData();
                break;
            case Notes.BUY_LOTTERY_GOODS:
                // The int is passed on unchanged as the id to buy.
                int goodsId=(int)notification.Body;
                proxy.BuyLotteryGoods(goodsId);
                break;
            case Notes.GET_INTERSTELLAR_LOTTERY_DATE: // 获取星际商店抽奖数据
                proxy.GetInterstellarLotteryDate();
                break;
        }
       
    }
}
