// Kind of a reward: coin or goods.
public enum CategoryType
{
    currency = 1,
    goods = 3,
}
