// 商城商品
[System.Serializable]
public class ShopCommodity
{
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
