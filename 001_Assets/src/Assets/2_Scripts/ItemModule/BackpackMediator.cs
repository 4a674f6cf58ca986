/*
 * Owns the backpack UI panels and reacts to backpack notifications. Each panel is kept in a field
 * while it is open, so a second show reuses it and a hide closes it and clears the field, letting
 * the next show create a new one. HandleNotification receives only the names returned by
 * ListNotificationInterests and sends each one to a show or hide helper. Several handlers unbox
 * the notification body as int or cast it to a given type, so senders must supply bodies of
 * exactly those types.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.TPL;
using Basic.Net.Protocol;
using Basic.Managers;
using Basic.Logic;
using Basic.Constant;
using Basic.Localization;
using NetProtocol;

public class BackPackMediator : Mediator
{

    public static string NAME = "BackPackMediator";

    /// <summary>
    /// Each of these fields is non-null only while its panel is open.
    /// </summary>
    private BackpackPanel _backpackPanel;
    private GoodsTipsPanel _tipsPanel;
    private GoodsTipsPanel _tipsPreviewPanel;
    private SellGoodsPanel _sellGoodsPanel;
    private HeroChosePanel _heroChosePanel;
    private PathPanel _pathPanel;
    private GoodsFromPanel _goodsFromPanel;
    private BoxLotteryPanel _boxLotteryPanel;

    //仅仅显示物品 详情，未显示 使用，锻造，出售等细节
    private GameObject goodsTip;
    private GameObject goodsPreviewTip;

    public BackPackMediator() : base(NAME) { }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
        // Only the lottery panel reference is cleared here; the other fields keep their values.
        _boxLotteryPanel = null;
    }

    /// <summary>
    /// A name left out of this list never reaches HandleNotification, even if the switch has a case
    /// for it.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("SHOW_BACKPACK");
        list.Add("HIDE_BACKPACK");

        list.Add("BACKPACK_UPDATE");
        list.Add("BACKPACK_CLICKED_SLOT");
        list.Add("BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL");
        list.Add("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL");

        list.Add("pre_sell_goods");
        list.Add("SELL_GOODS_SUCCESS");
        list.Add("CLOSE_SELL_GOODS_PANEL");

        list.Add("BACKPACK_HIDE_GOODS_TIPS_PANEL");
        list.Add("BACKPACK_SHOW_USE_PANEL");
        list.Add("BACKPACK_SHOW_CHOSE_HERO_PANEL");
        list.Add("BACKPACK_HIDE_CHOSE_HERO_PANEL");
        list.Add("SHOW_GOODS_FROM_PANEL");
        list.Add("BACKPACK_SHOW_GOODS_DETAILS_PANEL");

        list.Add("HIDE_HERO_SOULSTONE_SOURCE");

        list.Add("SHOW_BOX_LOTTERY_PANEL");
        list.Add("HIDE_BOX_LOTTERY_PANEL");
        list.Add("UPDATE_BOX_LOTTERY_PANEL");
        list.Add("SHOW_BOX_LOTTERY_STATE");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            //backpack主面板
            case "SHOW_BACKPACK":
                _ShowBackpack();
                break;
            case "pre_sell_goods":
                // An unboxing cast: the body must be a boxed int, or it throws
                // InvalidCastException.
                _ShowSellGoodsPanel((int)notification.Body);
                break;
            case "SELL_GOODS_SUCCESS":
                _HideSellGoodsPanel(notification.Body as SellResult);
                break;
            case "CLOSE_SELL_GOODS_PANEL":
                _HideSellGoodsPanel();
                break;
            case "HIDE_BACKPACK":
                {
                    // The main panel and the tips panel are returned to the pool directly, without
                    // ToClosePanel; _tipsPanel is nulled so that the next click creates a new tips
                    // panel.
                    if (_backpackPanel != null)
                        Pool.Recycle(_backpackPanel.gameObject);
                    if (_tipsPanel != null)
                    {
                        Pool.Recycle(_tipsPanel.gameObject);
                        _tipsPanel = null;
                    }

                    _backpackPanel = null;
                }
                break;
            case "BACKPACK_UPDATE":
                // Each open panel is refreshed, and panels that are closed are skipped.
                if (_backpackPanel != null)
                {
                    Log.Debug("Backpack updated");
                    _backpackPanel.UpdateContent();
                }
                if (_tipsPanel != null)
                {
                    _tipsPanel.UpdateContent();
                }
                break;
            //点击事件 显示整个tips界面
            case "BACKPACK_CLICKED_SLOT":
                _ShowTipsPanel(notification.Body as ItemGoods);
                break;


            //各物品相应界面
            case "BACKPACK_HIDE_GOODS_TIPS_PANEL":
                {
                    _HideTipsPanel();
                }
                break;
           
            case "BACKPACK_SHOW_CHOSE_HERO_PANEL":
                _ShowChoseHeroPanel((int)notification.Body);
                break;
            case "BACKPACK_HIDE_CHOSE_HERO_PANEL":
                _HideChoseHeroPanel();
                break;

            case "BACKPACK_SHOW_USE_PANEL":
                _ShowGoodsUsePanel(notification.Body as object[]);
                break;
            case "SHOW_GOODS_FROM_PANEL":
                _ShowGoodsFromPanel((int)notification.Body);
                break;

            // These two names are accepted but do nothing here.
            case "BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL":
                break;
            case "BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL":
                break;
            case "BACKPACK_SHOW_GOODS_DETAILS_PANEL":
                _ShowGoodsDetailsPanel((int)notification.Body);
                break;
            //显示碎片来源
            case "HIDE_HERO_SOULSTONE_SOURCE":
                _HideGoodsFromPanel();
                break;
            case "SHOW_BOX_LOTTERY_PANEL":
                // Only one lottery panel is created; a repeat show keeps the existing one.
                if (_boxLotteryPanel == null)
                    _boxLotteryPanel = Pool.GetUI<BoxLotteryPanel>("GUI_BoxLotteryPanel");
                break;
            case "HIDE_BOX_LOTTERY_PANEL":
                {
                    if (_boxLotteryPanel != null)
                    {
                        Pool.Recycle(_boxLotteryPanel.gameObject);
                        _boxLotteryPanel = null;
                    }
                }
                break;
            case "UPDATE_BOX_LOTTERY_PANEL":
                {
                    if(_boxLotteryPanel != null)
                    {
                        _boxLotteryPanel.UpdateBoxLotteryPanel();
                    }
                }
                break;
            case "SHOW_BOX_LOTTERY_STATE":
                {
                    if (_boxLotteryPanel != null)
                    {
                        // The spin starts only if the panel is open when the proxy reports a box
                        // result.
                        _boxLotteryPanel.StartSpine();
                    }
                }
                break;
            default:
                break;
        }
    }


    private void _ShowGoodsDetailsPanel(int goodsId)
    {
        // Opens a new details panel on every call and keeps no reference to it, so nothing here
        // closes it.
        Pool.GetUI<GoodsDetailsDescriptionPanel>("GUI_GoodsDetailDescription", true).goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
    }
    private void _HideGoodsDetailsPreviewPanel(ItemGoods item)
    {
        if (_tipsPreviewPanel != null)
        {
            Pool.Recycle(_tipsPreviewPanel.gameObject);
        }
    }

    private void _ShowGoodsDetailsPreviewPanel(ItemGoods item)
    {
        // Opens a preview only when neither the tips panel nor another preview is open.
        if (_tipsPanel == null && _tipsPreviewPanel == null)
        {

            // Picks the side from the pointer's position. For example, with a screen 1280 wide and
            // the mouse at x = 500, 500 <= 640 gives an offset of 160; past the middle it gives
            // -160. from.x and to.x are equal, so the tween does not move the panel sideways.
            if (Input.mousePosition.x <= Screen.width * 0.5f)
            {
                GoodsTipsPanel panel = Pool.GetUI<GoodsTipsPanel>("WEB_GoodsDetailsPreviewPanel", true);
                panel.goTweenPosition.GetComponent<TweenPosition>().from.x = 160;
                panel.goTweenPosition.GetComponent<TweenPosition>().to.x = 160;
                _tipsPreviewPanel = panel;
            }
            else
            {
                GoodsTipsPanel panel = Pool.GetUI<GoodsTipsPanel>("WEB_GoodsDetailsPreviewPanel", true);
                panel.goTweenPosition.GetComponent<TweenPosition>().from.x = -160;
                panel.goTweenPosition.GetComponent<TweenPosition>().to.x = -160;
                _tipsPreviewPanel = panel;
            }
            // _MoveTipsPanel moves only _tipsPanel, which is null on this path, so the preview
            // keeps the position set by its tween.
            _MoveTipsPanel();
            _tipsPreviewPanel.goodsId = item.goodsId;
        }
    }

    private void _ShowGoodsFromPanel(int goodsId)
    {
        if (_goodsFromPanel == null)
        {
            // The goods id is applied only on first open; a later show while the panel is open
            // ignores the new id.
            _goodsFromPanel = Pool.GetUI<GoodsFromPanel>("GUI_AFromGoods", true);
            _goodsFromPanel.UpdateContent(goodsId);
        }
    }

    private void _HideGoodsFromPanel()
    {
        if (_goodsFromPanel != null)
        {
            _goodsFromPanel.ToClosePanel();
            _goodsFromPanel = null;
        }
    }


    //背包部分
    private void _ShowBackpack()
    {
        if (_backpackPanel == null)
        {
            GameObject go = Pool.GetUI("GUI_BackPack");
            _backpackPanel = go.GetComponent<BackpackPanel>();
        }
    }
    private void _ShowTipsPanel(ItemGoods item)
    {

        // The tips panel is created and placed only once and then reused; later clicks only change
        // goodsId.
        if (_tipsPanel == null)
        {
            _tipsPanel = Pool.GetUI<GoodsTipsPanel>("GUI_GoodsDetailsPanel", true);
            _MoveTipsPanel();
        }
        _tipsPanel.goodsId = item.goodsId;
    }


    private void _MoveTipsPanel()
    {
        if (_tipsPanel != null)
        {
            Vector3 pos = _tipsPanel.transform.localPosition;
            // Sets x to -500 and copies y from the backpack panel, so _backpackPanel must be open
            // whenever this runs with a tips panel.
            _tipsPanel.transform.localPosition = new Vector3(-500, _backpackPanel.transform.localPosition.y, pos.z);
        }
    }
    private void _HideTipsPanel()
    {
        if (_tipsPanel != null)
        {
            _tipsPanel.ToClosePanel();
            _tipsPanel = null;
        }
    }
    private void _ShowSellGoodsPanel(int goodsId)
    {
        if (_sellGoodsPanel == null)
        {
            // Unlike the goods-from panel, an open sell panel takes the new goods id on every
            // show.
            _sellGoodsPanel = Pool.GetUI<SellGoodsPanel>("GUI_SellGoodsPanel", true);
        }
        _sellGoodsPanel.GoodsId = goodsId;
    }

    private void _HideSellGoodsPanel(SellResult down = null)
    {
        if (_sellGoodsPanel != null)
        {

            // The sell result passed in is not used; every path just closes the panel.
            _sellGoodsPanel.ToClosePanel();
            _sellGoodsPanel = null;
        }
    }

    //show panel to chose hero
    private void _ShowChoseHeroPanel(int goodsId)
    {
        if (_heroChosePanel == null)
        {
            _heroChosePanel = Pool.GetUI<HeroChosePanel>("GUI_ChooseHeroPanel", true);
        }
        // Refreshed with the goods id on every show, both when the panel is new and when it is
        // reused.
        _heroChosePanel.UpdateContent(goodsId);
    }
    private void _HideChoseHeroPanel()
    {

        if (_heroChosePanel != null)
        {
            _heroChosePanel.ToClosePanel();
            _heroChosePanel = null;
        }
    }
    private void _ShowGoodsUsePanel(object[] args)
    {
        // A new use panel is opened on every call and no reference is kept. args[0] must be a
        // string hero id and args[1] an ItemGoods.
        UseGoodsPanel panel = Pool.GetUI<UseGoodsPanel>("GUI_UseGoods", true);
        panel.HeroId = args[0] as string;
        panel.GoodsId = (args[1] as ItemGoods).goodsId;
    }
}
