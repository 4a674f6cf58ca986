using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The goods of each shop as the server last gave them (15513), with the refresh count and hour, and the commodity table.
public class ShopGoodsManager : IManager
{
    public const string UPDATE_SHOP = "UPDATE_SHOP";
    public const string UPDATE_DIAMONDSHOP = "UPDATE_DIAMONDSHOP";
    public const string CLOSE_COIN_EXCHANGE_PANEL = "CLOSE_COIN_EXCHANGE_PANEL";

    private static ShopGoodsManager _instance = new ShopGoodsManager();
    public static ShopGoodsManager instance
    {
        get { return _instance; }
    }

    private Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>> _shopGoods = new Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>>();
    private int _refreshNum;
    private int _updateTime;

    // 今天刷新商店的次数 (刷新花费随之增加)
    public int RefreshNum
    {
        get { return _refreshNum; }
    }

    // 每天自动刷新的钟点
    public int UpdateTime
    {
        get { return _updateTime; }
    }

    public void Init()
    {
        _shopGoods = new Dictionary<ShopCommodity.ShopType, List<ShopCommodityItem>>();
        _refreshNum = 0;
        _updateTime = 0;
        ProtocolManager.AddListener<PtAction<Get_shop_commodityDown>>(PackageType.GET_SHOP_COMMODITY, _OnGetShopCommodity);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Get_shop_commodityDown>>(PackageType.GET_SHOP_COMMODITY, _OnGetShopCommodity);
        _shopGoods.Clear();
    }

    public ShopCommodity GetCommodityById(long commodityId)
    {
        return Array.Find(TPLManager.instance.shopCommodityTplItems, it => it.commodity_id == commodityId);
    }

    // 该商店的商品, 还没拉取时为空
    public List<ShopCommodityItem> GetShopGoodsList(ShopCommodity.ShopType shopType)
    {
        List<ShopCommodityItem> list;
        return _shopGoods.TryGetValue(shopType, out list) ? list : new List<ShopCommodityItem>();
    }

    private void _OnGetShopCommodity(int errCode, Get_shop_commodityDown down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        ShopCommodity.ShopType type = (ShopCommodity.ShopType)down.shopType;
        _shopGoods[type] = down.commodities == null ? new List<ShopCommodityItem>() : new List<ShopCommodityItem>(down.commodities);
        _refreshNum = down.refreshNum;
        _updateTime = down.updateTime;
        EventManager.Dispatch(this, type == ShopCommodity.ShopType.DIAMOND ? UPDATE_DIAMONDSHOP : UPDATE_SHOP);
    }
}
