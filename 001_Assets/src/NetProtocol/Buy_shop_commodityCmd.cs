/*
 * Binds command 15520, buying a commodity, to BuyShopCommodityResult; the request BuyShopCommodity
 * and the result carry the same commodity id and count fields.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15520 购买商品
    [Cmd(15520, typeof(BuyShopCommodityResult), "购买商品", true)]
    public class Buy_shop_commodityCmd : Command
    {
    }

    public class BuyShopCommodity
    {
        public long commodityId;
        public short commodityNum;
    }

    public class BuyShopCommodityResult
    {
        public long commodityId;
        public short commodityNum;
    }
}
