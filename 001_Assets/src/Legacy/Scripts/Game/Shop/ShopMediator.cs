/*
 * Drives the shop screens through PureMVC notifications and hands their data requests to
 * ShopProxy, which it looks up again on each use. Three panels (shop, goods tip, diamond page) are
 * held in fields: each show reuses the open one, and each hide recycles it through Pool and nulls
 * the field, so the next show takes a fresh object. A buy request does not reach ShopProxy at
 * once; it goes through a confirmation panel first. The diamond page lists the DIAMOND goods from
 * ShopGoodsManager and draws a VIP bar from the player's VIP exp and the VIP table. The reply to a
 * recharge order, protocol 13103, is listened for only between OnRegister and OnRemove, and it
 * hands the order to PaySdk.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

// Opens the shop, its goods' tips, the buy confirmation and the diamond recharge page, and hands their requests to ShopProxy.
public class ShopMediator : Mediator
{
    /// <summary>
    /// The new keyword hides the base Mediator's NAME. ShopModule removes the mediator by this same
    /// name.
    /// </summary>
    public new static string NAME = "ShopMediator";
    /// <summary>
    /// The diamond page's close button sends this, so closing the page goes through the same
    /// notification path as any other hide.
    /// </summary>
    public const string HIDE_DIAMONDSHOP = "HIDE_DIAMONDSHOP";

    /// <summary>
    /// Each panel field is null while its panel is not shown.
    /// </summary>
    private ShopPanel _shopPanel;
    private ShopCommodityTip _tipPanel;
    private Layout_ShopBuyDiamondPanel _diamondPanel;

    public ShopMediator() : base(NAME) { }

    private ShopProxy _proxy
    {
        get { return Facade.RetrieveProxy(ShopProxy.NAME) as ShopProxy; }
    }

    public override void OnRegister()
    {
        // Must stay paired with the RemoveListener in OnRemove; without that pairing, a removed
        // mediator would still get order replies.
        ProtocolManager.AddListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrder);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrder);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "SHOW_SHOP", "HIDE_SHOP", "UPDATE_SHOP", "REGET_SHOP_COMMODITY_DATA", "REFRESH_SHOP_COMMODITY",
            "SHOW_SHOP_GOODS_TIPS_PANEL", "HIDE_SHOP_GOODS_TIPS_PANEL", "BUY_COMMODITY", "BUY_COMMODITY_COMPLETE",
            "COIN_EXCHANGE", "UPDATE_EXCHANGE", "SHOW_DIAMONDSHOP", "UPDATE_DIAMONDSHOP", HIDE_DIAMONDSHOP,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_SHOP":
                if (_shopPanel == null)
                {
                    _shopPanel = Pool.GetUI<ShopPanel>("GUI_ShopPanel");
                }
                // A body that is not a ShopType, null included, falls back to NORMAL. Sending this
                // to an open panel switches its type in place.
                _shopPanel.ShopTYPE = notification.Body is ShopCommodity.ShopType ? (ShopCommodity.ShopType)notification.Body : ShopCommodity.ShopType.NORMAL;
                break;
            case "HIDE_SHOP":
                if (_shopPanel != null)
                {
                    Pool.Recycle(_shopPanel.gameObject);
                    _shopPanel = null;
                }
                break;
            case "UPDATE_SHOP":
                if (_shopPanel != null)
                {
                    _shopPanel.UpdateShop();
                }
                // This runs even while the shop panel is closed. _UpdateDiamondVip returns at once
                // unless the diamond page is open.
                _UpdateDiamondVip();
                break;
            case "REGET_SHOP_COMMODITY_DATA":
                // The body must be a boxed byte; unboxing a boxed int as byte throws
                // InvalidCastException.
                _proxy.RegetShopCommodityData((byte)notification.Body);
                break;
            case "REFRESH_SHOP_COMMODITY":
                _proxy.RefreshShopCommodityData((byte)notification.Body);
                break;
            case "SHOW_SHOP_GOODS_TIPS_PANEL":
                if (_tipPanel == null)
                {
                    _tipPanel = Pool.GetUI<ShopCommodityTip>("GUI_ShopCommodityTip");
                }
                _tipPanel.TipInfo((ShopCommodityItem)notification.Body);
                break;
            case "HIDE_SHOP_GOODS_TIPS_PANEL":
            // A finished purchase also closes the goods tip.
            case "BUY_COMMODITY_COMPLETE":
                if (_tipPanel != null)
                {
                    Pool.Recycle(_tipPanel.gameObject);
                    _tipPanel = null;
                }
                break;
            case "BUY_COMMODITY":
                // The body must hold the keys "commodityId" and "commodityNum"; a missing key
                // throws KeyNotFoundException.
                _ConfirmBuy((Dictionary<string, int>)notification.Body);
                break;
            case "COIN_EXCHANGE":
                _proxy.CoinExchange();
                break;
            case "UPDATE_EXCHANGE":
                CoinExchangePanel exchange = UIUtil.GetPanel<CoinExchangePanel>();
                if (exchange != null)
                {
                    exchange.UpdateContent();
                }
                break;
            case "SHOW_DIAMONDSHOP":
                _ShowDiamondShop();
                break;
            case "UPDATE_DIAMONDSHOP":
                _UpdateDiamondShop();
                break;
            case HIDE_DIAMONDSHOP:
                if (_diamondPanel != null)
                {
                    Pool.Recycle(_diamondPanel.gameObject);
                    _diamondPanel = null;
                }
                break;
        }
    }

    // The tip's buy asks once more before the request goes.
    private void _ConfirmBuy(Dictionary<string, int> buy)
    {
        // Null for an unknown id; the message then shows the id number in place of a name.
        ShopCommodity tpl = ShopGoodsManager.instance.GetCommodityById(buy["commodityId"]);
        BuyConfirmPanel confirm = Pool.GetUI<BuyConfirmPanel>("GUI_BuyConfirmPanel");
        // The request runs only as the confirm callback, so nothing is sent until the player
        // agrees. The count must fit in a short, at most 32767.
        confirm.ConfirmInfo(OTManager.Get("shop_confirm_buy", tpl != null ? tpl.commodity_name : buy["commodityId"].ToString()),
            () => _proxy.BuyCommodity(buy["commodityId"], (short)buy["commodityNum"]));
        // The handlers are assigned with =, replacing any earlier one, so a pooled panel that is
        // reused does not fire twice.
        Pool.GetComponent<UIEventListener>(UIUtil.GetChildByName<Transform>(confirm.gameObject, "btnBuy", true)).onClick = go => confirm.OnClickBuy();
        Pool.GetComponent<UIEventListener>(UIUtil.GetChildByName<Transform>(confirm.gameObject, "btnClose", true)).onClick = go => confirm.OnClickClose();
    }

    // The recharge page: diamond goods to buy (15513, shop DIAMOND), and the VIP benefits beside them.
    private void _ShowDiamondShop()
    {
        // Button wiring happens only when the panel is first taken. Later opens reuse the same
        // handlers.
        if (_diamondPanel == null)
        {
            _diamondPanel = Pool.GetUI<Layout_ShopBuyDiamondPanel>("GUI_ShopBuyDiamondPanel");
            Pool.GetComponent<UIEventListener>(_diamondPanel.m_btnClose).onClick = go => SendNotification(HIDE_DIAMONDSHOP);
            Pool.GetComponent<UIEventListener>(_diamondPanel.m_btnChange).onClick = go => _SwitchDiamondShopPage();
        }
        // Every open starts on the buy page.
        _ShowDiamondShopPage(false);
        // The list drawn just below is whatever ShopGoodsManager holds right now; an
        // UPDATE_DIAMONDSHOP notification redraws it.
        _proxy.RegetShopCommodityData((byte)ShopCommodity.ShopType.DIAMOND);
        _UpdateDiamondShop();
    }

    private void _SwitchDiamondShopPage()
    {
        // If the buy page is visible, the VIP page is shown, and the other way round.
        _ShowDiamondShopPage(_diamondPanel.m_UIBuy.activeSelf);
    }

    // The buy page's button leads to the VIP page, the VIP page's back to buying.
    private void _ShowDiamondShopPage(bool showInfo)
    {
        _diamondPanel.m_UIBuy.SetActive(!showInfo);
        _diamondPanel.m_UIInformation.SetActive(showInfo);
        _diamondPanel.m_labChangeBtn.text = OTManager.Get(showInfo ? "shop_goto_recharge" : "shop_check_vip_privilege");
        if (showInfo)
        {
            // Starts at one level below the player's, never below 0. Level 3 opens at 2; level 0
            // and level 1 both open at 0.
            Pool.GetComponent<VIPInformationControl>(_diamondPanel.m_UIInformation).Init(Mathf.Max(0, PlayerManager.me.playerVipLevel - 1));
        }
    }

    private void _UpdateDiamondShop()
    {
        if (_diamondPanel == null)
        {
            return;
        }
        List<ShopCommodityItem> list = ShopGoodsManager.instance.GetShopGoodsList(ShopCommodity.ShopType.DIAMOND);
        // The box is sized to the list before filling, so items[i] exists for each goods.
        _diamondPanel.m_PhalanxBox.Reset(1, list.Count, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            Pool.GetComponent<DiamondItem>(_diamondPanel.m_PhalanxBox.items[i]).ItemData = list[i];
        }
        _UpdateDiamondVip();
    }

    // The page's VIP level, bar and diamonds to the next level, which each player update may change.
    private void _UpdateDiamondVip()
    {
        if (_diamondPanel == null)
        {
            return;
        }
        int vip = PlayerManager.me.playerVipLevel;
        // A missing table counts as empty. No level is then found: the bar starts from 0, shows as
        // full, and the "full" label appears.
        VipTplItem[] vips = TPLManager.instance.vipTplItems ?? new VipTplItem[0];
        VipTplItem now = System.Array.Find(vips, it => it.vip_level == vip);
        VipTplItem next = System.Array.Find(vips, it => it.vip_level == vip + 1);
        bool hasNext = next != null;
        int from = now != null ? now.need_diamond : 0;
        // The difference is cast to float before dividing. Example: this level needs 100, the next
        // 300, exp is 200, so (200-100)/(300-100) = 0.5. The result is clamped to 0..1.
        _diamondPanel.m_VipSlider.value = hasNext ? Mathf.Clamp01((float)(PlayerManager.me.playerVIPExp - from) / (next.need_diamond - from)) : 1f;
        _diamondPanel.m_labNowVipLevel.text = vip.ToString();
        _diamondPanel.m_labNextVipLevel.text = hasNext ? (vip + 1).ToString() : string.Empty;
        _diamondPanel.m_labVipExp.text = PlayerManager.me.playerVIPExp.ToString();
        // With the numbers above, 300 - 200 = 100 diamonds are still needed.
        _diamondPanel.m_labNeedDiamondNum.text = hasNext ? (next.need_diamond - PlayerManager.me.playerVIPExp).ToString() : string.Empty;
        _diamondPanel.m_labVipFull.gameObject.SetActive(!hasNext);
        _diamondPanel.m_objNeedInfor.SetActive(hasNext);
    }

    // The order id goes to the billing service; the diamonds come with the server's player update once it is paid.
    private void _OnRechargeOrder(int errCode, Recharge_Order_Down down)
    {
        // A failed or empty reply is dropped without a message.
        if (errCode != 0 || down == null)
        {
            return;
        }
        // The shop's commodity id is mapped to the billing product id. The callback only shows a
        // hint.
        PaySdk.Pay(ShopProductIdManager.instance.GetProductId(down.commodityId), down.orderId,
            paid => Hint.Show(OTManager.Get(paid ? "recharge_paid" : "recharge_unpaid")));
    }
}
