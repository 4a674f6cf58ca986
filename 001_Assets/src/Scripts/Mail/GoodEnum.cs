// Kinds of goods (GoodsEntity.type): money (coins, diamonds) is not kept as goods (ItemGoods.GoodsType.NON_GOODS).
public enum GoodEnum
{
    MONEY = 5,
}
