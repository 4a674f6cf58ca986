using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// When each time-limited shop (mystery, black market, interstellar) last appeared (15514), and whether one was just found.
public class MysteryShopTimeManager : IManager
{
    private static MysteryShopTimeManager _instance = new MysteryShopTimeManager();
    public static MysteryShopTimeManager Instance
    {
        get { return _instance; }
    }

    private Dictionary<ShopCommodity.ShopType, int> _shopTimes = new Dictionary<ShopCommodity.ShopType, int>();
    private bool _loaded;

    // 刚发现的商店, 退出战斗时提示后清掉
    public bool FindMysteryShop;
    public bool FindBlackShop;
    public bool FindInterstellarLottery;

    public void Init()
    {
        _shopTimes = new Dictionary<ShopCommodity.ShopType, int>();
        _loaded = false;
        FindMysteryShop = false;
        FindBlackShop = false;
        FindInterstellarLottery = false;
        ProtocolManager.AddListener<PtAction<RequestShopTime>>(PackageType.GET_SHOP_TIME, _OnShopTime);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<RequestShopTime>>(PackageType.GET_SHOP_TIME, _OnShopTime);
        _shopTimes.Clear();
    }

    // 该商店出现的时间 (秒), 没出现过为 0
    public int ShowTime(ShopCommodity.ShopType shopType)
    {
        int time;
        return _shopTimes.TryGetValue(shopType, out time) ? time : 0;
    }

    private void _OnShopTime(int errCode, RequestShopTime down = null)
    {
        if (errCode != 0 || down == null || down.shopTypes == null || down.times == null)
        {
            return;
        }
        for (int i = 0; i < down.shopTypes.Length && i < down.times.Length; i++)
        {
            ShopCommodity.ShopType type = (ShopCommodity.ShopType)down.shopTypes[i];
            bool found = _loaded && down.times[i] > ShowTime(type);
            _shopTimes[type] = down.times[i];
            if (!found)
            {
                continue;
            }
            switch (type)
            {
                case ShopCommodity.ShopType.MYSTERY: FindMysteryShop = true; break;
                case ShopCommodity.ShopType.BLACK: FindBlackShop = true; break;
                case ShopCommodity.ShopType.INTERSTELLAR: FindInterstellarLottery = true; break;
            }
        }
        _loaded = true;
    }
}
