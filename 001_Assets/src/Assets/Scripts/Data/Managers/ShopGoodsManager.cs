/*
 * Caches each shop's goods list as the server sends it, one list per shop type, replaced on every
 * push for that shop. RefreshNum and UpdateTime are shared across shops. Each non-diamond push
 * overwrites them, so they describe whichever such shop was pushed last. The diamond shop raises
 * UPDATE_DIAMONDSHOP and every other shop raises UPDATE_SHOP.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The goods on sale in each shop (15513), the shop's refreshes today and its daily refresh hour; the shop table.
public class ShopGoodsManager : IManager
{
    public const string UPDATE_SHOP = "UPDATE_SHOP";
    public const string UPDATE_DIAMONDSHOP = "UPDATE_DIAMONDSHOP";

    private static ShopGoodsManager _instance = new ShopGoodsManager();
    public static ShopGoodsManager instance { get { return _instance; } }

    private Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>> _shops = new Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>>();

    public int RefreshNum;      //最近打开的商店今天已刷新的次数
    public int UpdateTime;      //最近打开的商店每天自动刷新的钟点

    public void Init()
    {
        _shops.Clear();
        ProtocolManager.AddListener<PtAction<Get_shop_commodityDown>>(PackageType.GET_SHOP_COMMODITY, _OnShopCommodity);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Get_shop_commodityDown>>(PackageType.GET_SHOP_COMMODITY, _OnShopCommodity);
        _shops.Clear();
    }

    public ShopCommodity GetCommodityById(long commodityId)
    {
        // Returns null when the table is missing or has no row with that commodity_id.
        return Array.Find(TPLManager.instance.shopCommodityTplItems ?? new ShopCommodity[0], it => it.commodity_id == commodityId);
    }

    // 还没拿到该商店的商品时为空
    public List<ShopCommodityItem> GetShopGoodsList(ShopCommodity.ShopType shopType)
    {
        List<ShopCommodityItem> list;
        // An unknown shop gets a new empty list rather than a cached one, so adding to it stores
        // nothing.
        return _shops.TryGetValue(shopType, out list) ? list : new List<ShopCommodityItem>();
    }

    private void _OnShopCommodity(int errCode, Get_shop_commodityDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        ShopCommodity.ShopType type = (ShopCommodity.ShopType)down.shopType;
        _shops[type] = new List<ShopCommodityItem>(down.commodities ?? new ShopCommodityItem[0]);
        // Diamond pushes leave the counters alone, so opening the diamond shop keeps another
        // shop's refresh count and hour.
        if (type != ShopCommodity.ShopType.DIAMOND)
        {
            RefreshNum = down.refreshNum;
            UpdateTime = down.updateTime;
        }
        EventManager.Dispatch(this, type == ShopCommodity.ShopType.DIAMOND ? UPDATE_DIAMONDSHOP : UPDATE_SHOP);
    }
}
