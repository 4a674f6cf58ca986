// 抽奖: 值为抽奖表的 id (EQUIP 为装备抽奖的 superType)
public enum LotteryType
{
    ECONOMY = 1,        //铜钱抽
    PRIMARY = 2,        //钻石抽
    MONEY_10 = 3,       //钻石十连抽
    EQUIP = 4,
    LotteryWeekly = 5,  //每周英雄抽 (the draw item layout's default kind)
}
