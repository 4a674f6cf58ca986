// A reward that a turn shows: coin, exp, diamond or an item.
public class TurnReward
{
    public enum Type
    {
        Coin = 1,
        Exp = 2,
        Diamond = 3,
        Item = 4,
    }

    public Type itemType;
    public int itemId;
    public int count;
}
