// What the player picks up from a fallen enemy.
public enum PickUpType
{
    Gold,
    Goods,
}
