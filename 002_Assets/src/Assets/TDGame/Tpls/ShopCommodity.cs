// 商城商品
[System.Serializable]
public class ShopCommodity
{
    // 商店 (shoptype 列); 同一商店的几种叫法取同一个值
    public enum ShopType
    {
        NORMAL = 1,
        MYSTERY = 2,
        /// <summary>
        /// Aliases share a value, so a switch may name each shop only once, because two aliases
        /// would be duplicate case labels.
        /// </summary>
        MAGIC = MYSTERY,
        MYSTERYSHOP = MYSTERY,
        Mystery = MYSTERY,
        BLACK = 3,
        BLACKMARKET = BLACK,
        BlackMarket = BLACK,
        PVP = 4,
        JJC_TICKET = PVP,
        EXPEDITION = 5,
        Expedition = EXPEDITION,
        GUILD = 6,
        GuildStore = GUILD,
        POINTS = 7,
        INTERSTELLAR = 8,
        DIAMOND = 9,        //钻石充值
    }

    // 货币 (currency_type 列)
    public enum CurrencyType
    {
        COIN = 1,
        DIAMOND = 2,
        PVP_POINT = 3,
        EXPEDITE_POINT = 4,
        CONTRIBUTION = 5,
    }

    /// <summary>
    /// Serializable so Unity stores the array inside the row.
    /// </summary>
    [System.Serializable]
    public class ExtraRewards
    {
        public int index;           //第几次购买, 0为其余各次
        public int rewardsNum;
    }

    public int commodity_id;
    public int type_id;             //物品id
    public string commodity_name;
    /// <summary>
    /// shoptype and currency_type are plain ints holding ShopType and CurrencyType values, so
    /// comparing them with the enums needs a cast.
    /// </summary>
    public int shoptype;
    public int commidity_flag;
    public int currency_type;
    public int price;
    public int discount;            //折扣 百分比
    public ExtraRewards[] extra_rewards;
}
