/*
 * Binds command 15513, fetching a shop's commodities, to Get_shop_commodityDown;
 * RequestShopCommodityList names the shop type, and the reply returns a shop type, its refresh
 * count and hour, and one ShopCommodityItem per commodity.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15513 获取商店的商品
    [Cmd(15513, typeof(Get_shop_commodityDown), "获取商店商品", true)]
    public class Get_shop_commodityCmd : Command
    {
    }

    public class RequestShopCommodityList
    {
        public byte shopType;
    }

    public class Get_shop_commodityDown
    {
        public byte shopType;
        public int refreshNum;      //今天已刷新的次数
        public int updateTime;      //每天自动刷新的钟点
        public ShopCommodityItem[] commodities;
    }

    // 商店里的一件商品
    public class ShopCommodityItem
    {
        public int commodityId;
        public int count;
        public int cost;
        public int buyTimes;    //已购买次数
    }
}
