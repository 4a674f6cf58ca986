/*
 * Handles leaving a normal or elite copy battle. The body is an object array holding the battle's
 * MutualDotaData and a simulation flag. The camera is set back to the copy view, and the book is
 * turned to the chapter of the fought turn. Then any shop or lottery found during the fight is
 * offered through confirm alerts.
 */
using Basic;
using Basic.Managers;
using Basic.Tool;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ExitCopyFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        object[] args = notification.Body as object[];
        MutualDotaData data = args[0] as MutualDotaData;
        bool isSimulation = (bool)(args[1]);
        // Other battle types leave the camera, book and shop flags untouched.
        if (DotaType.Normal == data.type || DotaType.Elite == data.type)
        {
            CameraControl.instance.Change(CameraData.Type.Copy);

            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if (null != bookProxy)
            {
                // Only a simulated battle sends HIDE_BATTLE_LEVEL_PANEL before the page change.
                if (isSimulation)
                {
                    SendNotification("HIDE_BATTLE_LEVEL_PANEL");
                }
                bookProxy.GoToPage(BookManager.instance.GetBookTurn(data.id).chapter);
            }

            // Each flag is cleared before its alert is shown, so each find is offered once.
            // Confirming sends the matching notification, and the cancel action is null.
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(
                    OTManager.Get("copy_whether_go_to_mysteryshop"),
                    () => SendNotification("SHOW_SHOP", ShopCommodity.ShopType.MYSTERYSHOP),
                    null);
            }

            if (MysteryShopTimeManager.Instance.FindBlackShop)
            {
                MysteryShopTimeManager.Instance.FindBlackShop = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(
                    OTManager.Get("activity_whether_go_to_blackshop"),
                    () => SendNotification("SHOW_SHOP", ShopCommodity.ShopType.BLACKMARKET),
                    null);
            }

            if (MysteryShopTimeManager.Instance.FindInterstellarLottery)
            {
                MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(
                    OTManager.Get("activity_whether_go_to_interstellar"),
                    () => SendNotification("SHOW_INTERSTELLAR_LOTTERY"),
                    null);
            }
        }
    }
}
