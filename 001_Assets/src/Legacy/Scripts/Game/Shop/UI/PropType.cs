// Kinds of goods (the goods table's type); coins, diamonds and cards that grant them are resources.
public enum PropType
{
    Resource = (int)ItemGoods.GoodsType.NON_GOODS,
}
