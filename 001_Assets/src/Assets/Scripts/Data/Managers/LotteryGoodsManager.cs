/*
 * Keeps the free-draw state of each lottery type from the lottery data reply, together with the
 * time it was received, so IsFree can later tell whether the countdown has run out. A successful
 * draw reply triggers a new data request. That data reply refreshes the counts, the countdowns and
 * the weekly and daily heroes, then dispatches UPDATE_LOTTERY both as an event and as a
 * notification. The interstellar list arrives separately and only raises the event.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The draws (23001): free draws left and when the next is free, the heroes of the week and of the day; the travelling
// merchant's goods (23003); the draw table.
public class LotteryGoodsManager : IManager
{
    // 一种抽奖的免费状态
    public class LotteryGoodsOther
    {
        public int lottery_FreeCount;       //今天剩下的免费次数
        public int lottery_Timestamp;       //收到时离下次免费还有几秒
        public int lottery_LocalTime;       //收到时的服务器时间
    }

    public const string UPDATE_LOTTERY = "UPDATE_LOTTERY";

    private static LotteryGoodsManager _instance = new LotteryGoodsManager();
    public static LotteryGoodsManager Instance { get { return _instance; } }

    /// <summary>
    /// Only the data reply fills this, and only for ECONOMY and PRIMARY.
    /// </summary>
    private Dictionary<LotteryType, LotteryGoodsOther> _others = new Dictionary<LotteryType, LotteryGoodsOther>();
    private InterstellarLotteryDown[] _interstellar = new InterstellarLotteryDown[0];

    public bool isDrag;
    public int weeklyHeroId;
    public int[] dailyHeroIds = new int[0];

    public void Init()
    {
        _others.Clear();
        ProtocolManager.AddListener<PtAction<RequestLotteryData>>(PackageType.GET_LOTTERY_DATA, _OnLotteryData);
        ProtocolManager.AddListener<PtAction<InterstellarLotteryDownList>>(PackageType.GET_INTERSTELLAR_LOTTERY, _OnInterstellar);
        ProtocolManager.AddListener<PtAction<BuyLotteryGoodsResult>>(PackageType.BUY_LOTTERY_GOODS, _OnBuyLotteryGoods);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<RequestLotteryData>>(PackageType.GET_LOTTERY_DATA, _OnLotteryData);
        ProtocolManager.RemoveListener<PtAction<InterstellarLotteryDownList>>(PackageType.GET_INTERSTELLAR_LOTTERY, _OnInterstellar);
        ProtocolManager.RemoveListener<PtAction<BuyLotteryGoodsResult>>(PackageType.BUY_LOTTERY_GOODS, _OnBuyLotteryGoods);
        _others.Clear();
    }

    public LotteryGoodsTplItem GetLotteryGoodsByType(LotteryType type)
    {
        return Array.Find(TPLManager.instance.lotteryGoodsTplItems ?? new LotteryGoodsTplItem[0], it => it.id == (int)type);
    }

    public LotteryGoodsOther GetLotteryGoodsOtherByType(LotteryType type)
    {
        LotteryGoodsOther other;
        // An unknown type gets a fresh state with no free draws that is not stored, so IsFree is
        // false for it.
        return _others.TryGetValue(type, out other) ? other : new LotteryGoodsOther();
    }

    // 现在可以免费抽
    public bool IsFree(LotteryType type)
    {
        LotteryGoodsOther other = GetLotteryGoodsOtherByType(type);
        // Free when draws remain and the countdown minus GetTimeInterval of the receipt time is
        // not positive. With a countdown of 600 and an interval of 650, 600 - 650 = -50, so the
        // draw is free.
        return other.lottery_FreeCount > 0
            && other.lottery_Timestamp - TimeManager.instance.GetTimeInterval(other.lottery_LocalTime) <= 0;
    }

    public InterstellarLotteryDown GetInterstellarDataByID(int id)
    {
        return Array.Find(_interstellar, it => it.id == id);
    }

    private void _OnLotteryData(int errCode, RequestLotteryData down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        // Both types share this one receipt time, so their countdowns are measured from the same
        // moment; the cast drops any fraction.
        int now = (int)TimeManager.instance.GetTimeInterval(0);
        _others[LotteryType.ECONOMY] = new LotteryGoodsOther { lottery_FreeCount = down.freeCount, lottery_Timestamp = down.goldTimestamp, lottery_LocalTime = now };
        // PRIMARY always gets one free draw, so only its countdown decides whether it is free now.
        _others[LotteryType.PRIMARY] = new LotteryGoodsOther { lottery_FreeCount = 1, lottery_Timestamp = down.diamondTimestamp, lottery_LocalTime = now };
        weeklyHeroId = down.weeklyHeroId;
        // A null list becomes empty, so readers can loop over it without a check.
        dailyHeroIds = down.dailyHeroIds ?? new int[0];
        EventManager.Dispatch(this, UPDATE_LOTTERY);
        Facade.Instance.SendNotification(UPDATE_LOTTERY);
    }

    private void _OnInterstellar(int errCode, InterstellarLotteryDownList down)
    {
        if (errCode == 0 && down != null)
        {
            // A null list becomes empty; a failed reply keeps the previous list.
            _interstellar = down.InterstellarLotteryList ?? new InterstellarLotteryDown[0];
            EventManager.Dispatch(this, UPDATE_LOTTERY);
        }
    }

    // 抽过之后免费次数和倒计时变了, 重新拉取
    private void _OnBuyLotteryGoods(int errCode, BuyLotteryGoodsResult down)
    {
        // A failed draw leaves the old free-draw state in place.
        if (errCode == 0)
        {
            // Nothing in the draw reply is read here. The new state comes from the
            // GET_LOTTERY_DATA reply, which _OnLotteryData handles.
            ProtocolManager.Send(PackageType.GET_LOTTERY_DATA, null);
        }
    }
}
