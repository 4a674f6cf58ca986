/*
 * One row of the shop commodity table received under 16019, with its prices, discount and an array
 * of ShopCommodity.ExtraRewards entries.
 */
namespace NetProtocol
{
    // 16019 商城商品表的一行
    public class ShopCommodityTplDown
    {
        public int commodity_id;
        public int type_id;
        public string commodity_name;
        public int shoptype;
        public int commidity_flag;
        public int currency_type;
        public int price;
        public int discount;
        public ShopCommodity.ExtraRewards[] extra_rewards;
    }
}
