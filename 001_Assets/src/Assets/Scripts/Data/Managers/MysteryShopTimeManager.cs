/*
 * Records the server time each timed shop last appeared and turns a later time into a sticky "just
 * found" flag. Init empties the table and marks the next push as the first. That first push only
 * fills the table, so shops already open at login raise no flag. On later pushes, a shop whose
 * time grew sets its flag, which stays set until Clear or until other code resets it. Each
 * accepted push dispatches UPDATE_SHOP_TIME.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// When the shops that appear for a while (mystery shop, black market, points shop, interstellar lottery) last appeared
// (15514), and whether one has just appeared, for the town to show it on leaving a battle.
public class MysteryShopTimeManager : IManager
{
    public const string UPDATE_SHOP_TIME = "UPDATE_SHOP_TIME";

    private static MysteryShopTimeManager _instance = new MysteryShopTimeManager();
    public static MysteryShopTimeManager Instance { get { return _instance; } }

    private Dictionary<ShopCommodity.ShopType, int> _times = new Dictionary<ShopCommodity.ShopType, int>();
    /// <summary>
    /// True from Init until the first shop-time push has been handled.
    /// </summary>
    private bool _first;

    public bool FindMysteryShop;
    public bool FindBlackShop;
    public bool FindInterstellarLottery;

    public void Init()
    {
        _times.Clear();
        _first = true;
        ProtocolManager.AddListener<PtAction<Get_shop_timeDown>>(PackageType.GET_SHOP_TIME, _OnShopTime);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Get_shop_timeDown>>(PackageType.GET_SHOP_TIME, _OnShopTime);
        _times.Clear();
        FindMysteryShop = FindBlackShop = FindInterstellarLottery = false;
    }

    // 该商店上次出现的服务器时间, 没出现过为 0
    public int ShowTime(ShopCommodity.ShopType shopType)
    {
        int time;
        return _times.TryGetValue(shopType, out time) ? time : 0;
    }

    private void _OnShopTime(int errCode, Get_shop_timeDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        // A null shop list still counts as the first push and still dispatches the event.
        foreach (ShopTime shop in down.shops ?? new ShopTime[0])
        {
            ShopCommodity.ShopType type = (ShopCommodity.ShopType)shop.shopType;
            // Compared before the store below overwrites the old time. E.g. with 1000 stored, a
            // push of 1200 after the first push sets appeared, while a repeated 1000 does not.
            bool appeared = !_first && shop.time > ShowTime(type);
            _times[type] = shop.time;
            if (appeared)
            {
                // Or-assignment keeps an earlier flag set; other shop types set no flag here.
                FindMysteryShop |= type == ShopCommodity.ShopType.MYSTERY;
                FindBlackShop |= type == ShopCommodity.ShopType.BLACK;
                FindInterstellarLottery |= type == ShopCommodity.ShopType.INTERSTELLAR;
            }
        }
        _first = false;
        EventManager.Dispatch(this, UPDATE_SHOP_TIME);
    }
}
