using System.Collections.Generic;
using Basic.Managers;

// How many soul stones a hero that the player already owns turns into, by the star level he is born with.
public class HeroToStoneManager : IManager
{
    private static HeroToStoneManager _instance = new HeroToStoneManager();
    public static HeroToStoneManager Instance
    {
        get { return _instance; }
    }

    private Dictionary<int, int> _stoneByStar = new Dictionary<int, int>();

    public void Init()
    {
        _stoneByStar = new Dictionary<int, int>();
        foreach (HeroToStone item in TPLManager.instance.heroToStoneTplItems ?? new HeroToStone[0])
        {
            _stoneByStar[item.star] = item.stone;
        }
    }

    public void Clear()
    {
        _stoneByStar.Clear();
    }

    public int GetStoneNumByStarLevel(int starLevel)
    {
        int stone;
        return _stoneByStar.TryGetValue(starLevel, out stone) ? stone : 0;
    }
}
