/*
 * Handles the return from a battle. The notification body is an object array holding the battle's
 * MutualDotaData and a win flag. For Normal and Elite battles, it resets the camera and moves the
 * book to the next turn after a win, or back to the same turn otherwise. Activity battles always
 * return to the same turn. In both branches, three flags on MysteryShopTimeManager are checked in
 * turn. Each flag that is set is cleared, and an alert is shown whose confirm button sends a shop
 * or lottery notification. Any other battle type does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Config;
using UnityEngine;
using NetProtocol;
using Basic.Net.Protocol;
using Basic;

public class ExitCopyFight : SimpleCommand
{
  public override void Execute(INotification notification)
  {
    // Expects index 0 to be the MutualDotaData and index 1 to be a boxed bool.
    object[] objs = notification.Body as object[];
    MutualDotaData data = objs[0]as MutualDotaData;
    bool isWin = (bool)objs[1];

    if (data.type == DotaType.Normal || data.type == DotaType.Elite)
    {
      CameraControl.instance.Change(CameraData.Type.Normal);
      BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME)as BookProxy;
      // Turn navigation is skipped when BookProxy is not registered, but the shop checks below
      // still run.
      if (bookProxy != null)
      {
        if (isWin)
        {
          // Example: with turn ids [a, b, c] and data.id == b, index is 1, and 1 < 2 selects c.
          // For c, index 2 is not below 2, so the book stays on c. An id that is not found gives
          // -1, which selects the first turn when the list is non-empty.
          int index = BookManager.instance.turns.FindIndex(t =>
            {
              return t.id == data.id;
            });
          if (index < BookManager.instance.turns.Count - 1)
          {
            bookProxy.GotoTurn(BookManager.instance.turns[index+1].id);
          }
          else
          {
            bookProxy.GotoTurn(data.id);
          }
        }
        else
        {
          bookProxy.GotoTurn(data.id);
        }
      }

      // The flag is cleared before the alert is shown, so each discovery prompts once. The three
      // checks are independent, so more than one alert can be requested.
      if(MysteryShopTimeManager.Instance.FindMysteryShop)
      {
        MysteryShopTimeManager.Instance.FindMysteryShop = false;
        // The confirm callback opens the Mystery shop. The null argument supplies no cancel
        // action.
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_mysteryshop"),delegate{
         SendNotification("SHOW_SHOP",ShopCommodity.ShopType.Mystery);
        },null);
      }
      
      if(MysteryShopTimeManager.Instance.FindBlackShop)
      {
        MysteryShopTimeManager.Instance.FindBlackShop = false;
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"),delegate{
         SendNotification("SHOW_SHOP",ShopCommodity.ShopType.BlackMarket);
        },null);
      }
      
      if(MysteryShopTimeManager.Instance.FindInterstellarLottery)
      {
        MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"),delegate{
         SendNotification("SHOW_INTERSTELLAR_LOTTERY");
        },null);
      }
    }
    else if (data.type == DotaType.Activity)
    {
      CameraControl.instance.Change(CameraData.Type.Normal);
      BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME)as BookProxy;
      if (bookProxy != null)
      {
        bookProxy.GotoTurn(data.id);
      }
      if(MysteryShopTimeManager.Instance.FindMysteryShop)
      {
        MysteryShopTimeManager.Instance.FindMysteryShop = false;
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_mysteryshop"),delegate{
          SendNotification("SHOW_SHOP",ShopCommodity.ShopType.Mystery);
        },null);
      }
      
      if(MysteryShopTimeManager.Instance.FindBlackShop)
      {
        MysteryShopTimeManager.Instance.FindBlackShop = false;
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"),delegate{
          SendNotification("SHOW_SHOP",ShopCommodity.ShopType.BlackMarket);
        },null);
      }
      
      if(MysteryShopTimeManager.Instance.FindInterstellarLottery)
      {
        MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
        Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"),delegate{
         SendNotification("SHOW_INTERSTELLAR_LOTTERY");
        },null);
      }
    }
  }
}
