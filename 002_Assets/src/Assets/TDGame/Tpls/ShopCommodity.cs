// 商城商品
[System.Serializable]
public class ShopCommodity
{
    // 商店 (shoptype 列); 同一个商店有几种叫法
    public enum ShopType
    {
        NORMAL = 1,
        MYSTERY = 2, MYSTERYSHOP = 2, Mystery = 2, MAGIC = 2,
        BLACK = 3, BLACKMARKET = 3, BlackMarket = 3,
        INTERSTELLAR = 4, POINTS = 4,
        PVP = 5, JJC_TICKET = 5,
        EXPEDITION = 6, Expedition = 6,
        GUILD = 7, GuildStore = 7,
        DIAMOND = 8,
    }

    // 付款的货币 (currency_type 列)
    public enum CurrencyType
    {
        COIN = 1,
        DIAMOND = 2,
        PVP_POINT = 3,
        EXPEDITE_POINT = 4,
        CONTRIBUTION = 5,
    }

    [System.Serializable]
    public class ExtraRewards
    {
        public int index;           //第几次购买, 0为其余各次
        public int rewardsNum;
    }

    public int commodity_id;
    public int type_id;             //物品id
    public string commodity_name;
    public int shoptype;
    public int commidity_flag;
    public int currency_type;
    public int price;
    public int discount;            //折扣 百分比
    public ExtraRewards[] extra_rewards;
}
