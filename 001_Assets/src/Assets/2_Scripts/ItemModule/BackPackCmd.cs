/*
 * Turns backpack notifications into proxy requests: "sell_goods" and "use_goods" carry an int[]
 * body that is passed to BackPackProxy.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BackPackCmd : SimpleCommand
{
    public static string NAME = "BackPackCmd";

    public override void Execute(INotification notification)
    {
        BackPackProxy proxy = Facade.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;

        switch (notification.Name)
        {
            case "sell_goods":
                int[] args1 = notification.Body as int[];
                // SellGoods reads args1[0] as goodsId and args1[1] as the count.
                proxy.SellGoods(args1);
                break;


            case "use_goods":
                int[] args2 = notification.Body as int[];
                // The order is heroId, goodsId, count; the count is cut to short.
                proxy.UseGoods(args2[0], args2[1], (short)args2[2]);
                break;
            // Any other name routed to this command is ignored.
            default :
                break;
        }
    }
}
