// The lotteries, by their id in the lottery table: coins, diamonds, ten draws for diamonds, equipment.
public enum LotteryType
{
    ECONOMY = 1,
    PRIMARY = 2,
    MONEY_10 = 3,
    EQUIP = 4,
}
