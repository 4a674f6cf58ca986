// A reward that a turn shows, by the server's reward kinds: coin, exp, an item or diamonds.
public class TurnReward
{
    public enum Type
    {
        Coin = 1,
        Exp = 2,
        Item = 3,
        Diamond = 4,
    }

    public Type itemType;
    public int itemId;
    public int count;
}
