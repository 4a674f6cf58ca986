/*
 * Acts as the PureMVC proxy for shop traffic. It sends buy, list, refresh and coin or stamina
 * exchange requests through ProtocolManager, and turns the server replies and manager events into
 * hints, sounds and notifications. OnRegister subscribes to four protocol ids and four
 * EventManager events, and OnRemove unsubscribes the same set with the same handlers, so the two
 * must be edited together. Each successful coin exchange reply is added to CoinExchangeDownList,
 * which CoinExchangePanel reads to draw its result strip. Only the CLOSE_COIN_EXCHANGE_PANEL event
 * clears that list.
 */
using UnityEngine;
using Basic;
using Basic.Net.Protocol;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;

/// <summary>
/// 商城购物Proxy
/// </summary>
public class ShopProxy : Proxy {

    /// <summary>
    /// Registration key; `new` hides the base Proxy NAME so that RetrieveProxy(ShopProxy.NAME)
    /// finds this instance.
    /// </summary>
    public static new string NAME = "ShopProxy";

    //金币兑换完成后的返回列表
    public List<NetProtocol.Coin_exchangeDown> CoinExchangeDownList = new List<NetProtocol.Coin_exchangeDown>();

    public ShopProxy()
        : base(NAME)
    {
    }

    /// <summary>
    /// The typed listeners (15520, 13101) receive an error code plus a decoded reply, while the
    /// untyped ones (13100, 15521) receive a raw params object array whose first element is read as
    /// the code.
    /// </summary>
    public override void OnRegister()
    {
        //购物
        ProtocolManager.AddListener<PtAction<NetProtocol.BuyShopCommodityResult>>(15520, _OnBuyComplete);

        // 请求金币兑换
        ProtocolManager.AddListener<PtAction<NetProtocol.Coin_exchangeDown>>(13101, _OnCoinExchangeComplete);

        // 请求体力兑换
        ProtocolManager.AddListener(13100, _OnPhyStrengthExchangeComplete);
        // 事件监听
        ProtocolManager.AddListener(15521, _OnRefreshCommodity);
        // UPDATE_SHOP and UPDATE_DIAMONDSHOP events from ShopGoodsManager are forwarded as PureMVC
        // notifications of the same names, so mediators never subscribe to the manager directly.
        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, "UPDATE_SHOP", _OnUpdateShopCommodity);
        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        //更新人物信息
        EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);
        // 关闭购买金币面板
        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, "CLOSE_COIN_EXCHANGE_PANEL", _CloseCoinExchangePanel);
    }

    /// <summary>
    /// Clearing here means the next opening of the exchange panel starts with an empty result
    /// strip, even if exchanges were made earlier.
    /// </summary>
    private void _CloseCoinExchangePanel()
    {
        CoinExchangeDownList.Clear();
    }

    /// <summary>
    /// A player data change is relayed as two notifications, so listeners for the shop list and for
    /// the exchange state both refresh.
    /// </summary>
    private void _OnUpdatePlayerDate()
    {
        SendNotification("UPDATE_SHOP");
        // 请求更新金币兑换状态
        SendNotification("UPDATE_EXCHANGE");
    }

    /// <summary>
    /// The reply to refresh request 15521 only writes a debug log; args is not read.
    /// </summary>
    private void _OnRefreshCommodity(params object[] args)
    {
        Log.Debug("刷新");
    }

    private void _OnUpdateDiamondShop()
    {
        SendNotification("UPDATE_DIAMONDSHOP");
    }

    private void _OnUpdateShopCommodity()
    {
        SendNotification("UPDATE_SHOP");
    }

    /// <summary>
    /// Each removal passes the same id, or event source and name, and the same handler that
    /// OnRegister used.
    /// </summary>
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<NetProtocol.BuyShopCommodityResult>>(15520, _OnBuyComplete);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Coin_exchangeDown>>(13101, _OnCoinExchangeComplete);
        ProtocolManager.RemoveListener(13100, _OnPhyStrengthExchangeComplete);
        ProtocolManager.RemoveListener(15521, _OnRefreshCommodity);
        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, "UPDATE_SHOP", _OnUpdateShopCommodity);
        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);
        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, "CLOSE_COIN_EXCHANGE_PANEL", _CloseCoinExchangePanel);
    }

    /// <summary>
    /// 发送购买商品请求
    /// </summary>
    /// <param name="commodityId">商品ID</param>
    /// <param name="commodityNum">商品数量</param>
    public void BuyCommodity(long commodityId, short commodityNum)
    {
        // Sent on id 15520, the same id whose reply _OnBuyComplete handles.
        NetProtocol.BuyShopCommodity send = new NetProtocol.BuyShopCommodity();
        send.commodityId = commodityId;
        send.commodityNum = commodityNum;
        ProtocolManager.instance.SendMessage(15520, send);
    }

    /// <summary>
    /// Sends the list request on id 15513, which this proxy does not listen to.
    /// </summary>
    public void RegetShopCommodityData(byte shoptype)
    {
        NetProtocol.RequestShopCommodityList shopCommodityReq = new NetProtocol.RequestShopCommodityList();
        shopCommodityReq.shopType = shoptype;
        ProtocolManager.instance.SendMessage(15513, shopCommodityReq);
    }

    /// <summary>
    /// Same request body as RegetShopCommodityData, but sent on id 15521, whose reply goes to
    /// _OnRefreshCommodity.
    /// </summary>
    public void RefreshShopCommodityData( byte shoptype)
    {
        Log.Debug("Refresh Shop Commoidty Data");
        NetProtocol.RequestShopCommodityList shopCommodityReq = new NetProtocol.RequestShopCommodityList();
        shopCommodityReq.shopType = shoptype;
        ProtocolManager.instance.SendMessage(15521, shopCommodityReq);
    }

    /// <summary>
    /// errCode 0 means success. Any other code is dropped without a hint, and the reply body is
    /// never read.
    /// </summary>
    private void _OnBuyComplete(int errCode, NetProtocol.BuyShopCommodityResult down = null)
    {
        int success = errCode;
        if (success == 0)
        {
            Audio.PlayClip("SaleGood");
            SendNotification("BUY_COMMODITY_COMPLETE");
        }
    }


    /// <summary>
    /// 金币兑换
    /// </summary>
    public void CoinExchange()
    {
        // Sends no body; the server decides the result and reports it on the same id to
        // _OnCoinExchangeComplete.
        ProtocolManager.Send(13101, null);
    }

    /// <summary>
    /// 金币兑换返回
    /// </summary>
    /// <param name="errCode"></param>
    /// <param name="down"></param>
    private void _OnCoinExchangeComplete(int errCode, NetProtocol.Coin_exchangeDown down = null)
    {
        if (errCode == 0)
        {
            // A negative lastTimes is clamped to 0 so that it can index coinExchangeItems for the
            // base coin amount.
            int coinLastTimes = Mathf.Max(0, down.lastTimes);
            CoinExchangeItem coinExchangeItem = TPLManager.instance.coinExchangeItems[coinLastTimes];
            // is_crit works as a multiplier. Above 1, the hint shows it and the multiplied coins,
            // e.g. is_crit 3 on a 1000-coin row shows 3000, with extra Hint arguments 32 and a
            // purple color. Otherwise only the base amount is shown.
            if (down.is_crit > 1)
                Hint.Show(OTManager.Get("coin_exchange_crit_success", down.is_crit.ToString(), (coinExchangeItem.coin * down.is_crit).ToString()), 32, new Color(0.81f, 0.03f, 1));
            else
                Hint.Show(OTManager.Get("coin_exchange_success", coinExchangeItem.coin.ToString()));
            // Appended so that CoinExchangePanel can list this result; it stays until
            // _CloseCoinExchangePanel runs.
            CoinExchangeDownList.Add(down);
            Audio.PlayClip("SaleGood");
        }
    }

    /// <summary>
    /// 体力兑换
    /// </summary>
    public void PhyStrengthExchange()
    {
        // Bodyless request; the reply is handled by _OnPhyStrengthExchangeComplete.
        ProtocolManager.Send(13100, null);
    }

    /// <summary>
    /// 体力兑换返回
    /// </summary>
    /// <param name="args"></param>
    private void _OnPhyStrengthExchangeComplete(params object[] args)
    {
        // args[0] is cast to int as the error code; 0 is success and anything else shows the
        // failure hint.
        if ((int)args[0] == 0)
        {
            // The template row comes from the player's current exchange count minus one, clamped
            // to 0, so playerexchangePs 3 reads phyStrengthExchangeItems[2]. The count is read
            // from PlayerManager.me, not from the reply.
            int lastTimes = Mathf.Max(0, PlayerManager.me.playerexchangePs - 1);
            int index = System.Array.FindIndex(TPLManager.instance.phyStrengthExchangeItems, it => it.vip > PlayerManager.me.playerVipLevel);
            PhyStrengthExchangeItem phyStrengthExchangeItem = TPLManager.instance.phyStrengthExchangeItems[lastTimes];
            Hint.Show(OTManager.Get("coin_phy_strength_success", phyStrengthExchangeItem.phy_strength.ToString()));
            Audio.PlayClip("RecoverPhy");
        }
        else
        {
            Hint.Show(OTManager.Get("coin_phy_strength_fail"));
        }
    }
}
