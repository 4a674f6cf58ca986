using System;
using Basic.Managers;

// How many soul stones a hero already owned turns into, by his star level (table data_hero_to_stone).
public class HeroToStoneManager : IManager
{
    private static HeroToStoneManager _instance = new HeroToStoneManager();
    public static HeroToStoneManager Instance { get { return _instance; } }

    private HeroToStone[] _items = new HeroToStone[0];

    public void Init()
    {
        _items = TPLManager.instance.heroToStoneTplItems ?? new HeroToStone[0];
    }

    public void Clear()
    {
        _items = new HeroToStone[0];
    }

    // -1 when the table has no such star level
    public int GetStoneNumByStarLevel(int starLevel)
    {
        HeroToStone item = Array.Find(_items, it => it.star == starLevel);
        return item == null ? -1 : item.stone;
    }
}
