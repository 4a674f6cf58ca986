/*
 * Owns the lottery, reward, soul box and interstellar shop panels and opens or closes them on
 * notification. Each show case creates its panel from the Pool only when none is held, so repeated
 * show notes are ignored. Each hide case recycles the object and drops the reference. Update notes
 * reach only a panel that is currently open.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Basic.Managers;

public class LotteryMediator:Mediator 
{
    public LotteryMediator()
        : base(Name)
    {
    }
    public static string Name = "LotteryMediator";
    private LotteryPanel _UI;
    private LotteryGoodsPanel _UILotteryGoods;
    private SoulBoxPanel _UISoulBox;
    /// <summary>
    /// These are the only notifications HandleNotification receives, so a case without an entry
    /// here is never reached.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(Notes.SHOW_LOTTERY);
        list.Add(Notes.HIDE_LOTTERY);
        list.Add(Notes.UPDATE_LOTTERY);
        list.Add(Notes.SHOW_GOLD_LOTTERY);
        list.Add(Notes.SHOW_LOTTERYGOODS);
        list.Add(Notes.HIDE_LOTTERYGOODS);
        list.Add(Notes.SHOW_SOULBOX);
        list.Add(Notes.HIDE_SOULBOX);
        list.Add(Notes.BUY_LOTTERY_GOODS_AGAIN);
        list.Add(Notes.CENTER_ON_CLICK_LOTTERY);
        list.Add(Notes.SHOW_INTERSTELLAR_LOTTERY);      // 显示 星际商店抽奖
        list.Add(Notes.HIDE_INTERSTELLAR_LOTTERY);      // 关闭 星际商店抽奖
        list.Add(Notes.UPDATE_INTERSTELLAR_LOTTERY);    // 更新 星际商店抽奖
        return list;
    }

    /// <summary>
    /// This is held only between SHOW_INTERSTELLAR_LOTTERY and HIDE_INTERSTELLAR_LOTTERY; null
    /// means the shop panel is closed.
    /// </summary>
    private InterstellarLotteryPanel _UIInterstellarLottery;

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case Notes.SHOW_LOTTERY:
                if (_UI == null)
                {
                    // The prefab depends on VIP level: level 9 or above loads
                    // GUI_Lottery_Panel_Soul, and level 8 loads GUI_Lottery_Panel. The choice is
                    // made only when the panel is created.
                    string path = PlayerManager.me.playerVipLevel >= 9 ? "GUI_Lottery_Panel_Soul" : "GUI_Lottery_Panel";
                    _UI = Pool.GetUI<LotteryPanel>(path);
                } 
                break;
            case Notes.HIDE_LOTTERY:
                if (_UI != null)
                {
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                    // This is sent only when a lottery panel was actually closed, and it carries
                    // the Box target type.
                    this.SendNotification(Notes.TASK_HIDE_TARGET_PANEL, GotoCmd.Type.Box);
                }
                break;
            case Notes.UPDATE_LOTTERY:
                if (_UI != null)
                {
                    _UI.UpdateLottery();
                }
                break;
            case Notes.SHOW_GOLD_LOTTERY:
                if (_UI != null)
                {
                    // Centers the lottery panel on the third entry of its item list, so that list
                    // needs at least three items. isDrag is raised just as for a user drag.
                    _UI.m_UICenterOnChild.CenterOn(_UI.m_LotteryItemList[2].transform);
                    LotteryGoodsManager.Instance.isDrag = true;
                }
                break;
            case Notes.CENTER_ON_CLICK_LOTTERY:
                if (_UI != null)
                {
                    // The body must be a Transform; any other value becomes null through the as
                    // cast.
                    _UI.m_UICenterOnChild.CenterOn(notification.Body as Transform);
                    LotteryGoodsManager.Instance.isDrag = true;
                }
                break;
            case Notes.SHOW_LOTTERYGOODS:
                if (_UILotteryGoods == null)
                {
                    var go = Pool.GetUI("GUI_LotteryGoods_Panel");
                    _UILotteryGoods = go.GetComponent<LotteryGoodsPanel>();
                }
                break;
            case Notes.HIDE_LOTTERYGOODS:
                if (_UILotteryGoods != null)
                {
                    Pool.Recycle(_UILotteryGoods.gameObject);
                }
                // The reference is cleared even when no panel was held.
                _UILotteryGoods = null;
                break;
            case Notes.SHOW_SOULBOX:
                if (_UISoulBox == null)
                {
                    var go = Pool.GetUI("GUI_SoulBox_Panel");
                    _UISoulBox = go.GetComponent<SoulBoxPanel>();
                }
                break;
            case Notes.HIDE_SOULBOX:
                if (_UISoulBox != null)
                {
                    Pool.Recycle(_UISoulBox.gameObject);
                }
                _UISoulBox = null;
                break;
            case Notes.BUY_LOTTERY_GOODS_AGAIN:
                if (_UILotteryGoods != null)
                {
                    Pool.Recycle(_UILotteryGoods.gameObject);
                }
                _UILotteryGoods = null;
                int goodsId = (int)notification.Body;
                Facade.SendNotification(Notes.BUY_LOTTERY_GOODS, goodsId);
                break;
            case Notes.SHOW_INTERSTELLAR_LOTTERY:   // 显示 星际商店抽奖
                if (null == _UIInterstellarLottery)
                {
                    _UIInterstellarLottery = Pool.GetUI<InterstellarLotteryPanel>("GUI_InterstellarShop");
                }
                break;
            case Notes.HIDE_INTERSTELLAR_LOTTERY:   // 关闭 星际商店抽奖
                if (null != _UIInterstellarLottery)
                {
                    Pool.Recycle(_UIInterstellarLottery.gameObject);
                    _UIInterstellarLottery = null;
                }
                break;
            case Notes.UPDATE_INTERSTELLAR_LOTTERY: // 更新 星际商店抽奖
                if (null != _UIInterstellarLottery)
                {
                    _UIInterstellarLottery.UpdateInterstellarLotteryPanel();
                }
                break;
        }
    }
}
