using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The lotteries: the lottery table, the free draws and their countdowns (23001), the heroes on offer, the interstellar merchant's goods (23003).
public class LotteryGoodsManager : IManager
{
    // 一种抽奖的免费次数与倒计时
    public class LotteryGoodsOther
    {
        public int lottery_FreeCount;   //剩余免费次数
        public int lottery_Timestamp;   //收到时距下次免费的秒数
        public int lottery_LocalTime;   //收到时的服务器时间
    }

    private static LotteryGoodsManager _instance = new LotteryGoodsManager();
    public static LotteryGoodsManager Instance
    {
        get { return _instance; }
    }

    private LotteryGoodsOther _economy = new LotteryGoodsOther();
    private LotteryGoodsOther _primary = new LotteryGoodsOther();
    private LotteryGoodsOther _noFree = new LotteryGoodsOther();
    private InterstellarLotteryDown[] _interstellar = new InterstellarLotteryDown[0];
    private int _weeklyHeroId;
    private int[] _dailyHeroIds = new int[0];

    // 抽奖界面正在拖动
    public bool isDrag;

    public int weeklyHeroId
    {
        get { return _weeklyHeroId; }
    }

    public int[] dailyHeroIds
    {
        get { return _dailyHeroIds; }
    }

    public void Init()
    {
        _economy = new LotteryGoodsOther();
        _primary = new LotteryGoodsOther();
        _interstellar = new InterstellarLotteryDown[0];
        isDrag = false;
        ProtocolManager.AddListener<PtAction<RequestLotteryData>>(PackageType.GET_LOTTERY_DATA, _OnLotteryData);
        ProtocolManager.AddListener<PtAction<BuyLotteryGoodsResult>>(PackageType.BUY_LOTTERY_GOODS, _OnBuyLotteryGoods);
        ProtocolManager.AddListener<PtAction<InterstellarLotteryDownList>>(PackageType.GET_INTERSTELLAR_LOTTERY, _OnInterstellarLottery);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<RequestLotteryData>>(PackageType.GET_LOTTERY_DATA, _OnLotteryData);
        ProtocolManager.RemoveListener<PtAction<BuyLotteryGoodsResult>>(PackageType.BUY_LOTTERY_GOODS, _OnBuyLotteryGoods);
        ProtocolManager.RemoveListener<PtAction<InterstellarLotteryDownList>>(PackageType.GET_INTERSTELLAR_LOTTERY, _OnInterstellarLottery);
    }

    public LotteryGoodsTplItem GetLotteryGoodsByType(LotteryType type)
    {
        return Array.Find(TPLManager.instance.lotteryGoodsTplItems, it => it.id == (int)type);
    }

    // 只有铜币抽和钻石单抽有免费次数
    public LotteryGoodsOther GetLotteryGoodsOtherByType(LotteryType type)
    {
        switch (type)
        {
            case LotteryType.ECONOMY: return _economy;
            case LotteryType.PRIMARY: return _primary;
            default: return _noFree;
        }
    }

    // 现在可以免费抽
    public bool IsFree(LotteryType type)
    {
        LotteryGoodsOther other = GetLotteryGoodsOtherByType(type);
        int passed = (int)TimeManager.instance.GetTimeInterval(other.lottery_LocalTime);
        return other.lottery_FreeCount > 0 && other.lottery_Timestamp - passed <= 0;
    }

    public InterstellarLotteryDown GetInterstellarDataByID(int id)
    {
        return Array.Find(_interstellar, it => it.id == id);
    }

    private void _OnLotteryData(int errCode, RequestLotteryData down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        int now = (int)TimeManager.instance.GetTimeInterval(0);
        _economy = new LotteryGoodsOther { lottery_FreeCount = down.freeCount, lottery_Timestamp = down.goldTimestamp, lottery_LocalTime = now };
        _primary = new LotteryGoodsOther { lottery_FreeCount = 1, lottery_Timestamp = down.diamondTimestamp, lottery_LocalTime = now };
        _weeklyHeroId = down.weeklyHeroId;
        _dailyHeroIds = down.dailyHeroIds ?? new int[0];
    }

    // 抽过之后免费次数和倒计时变了, 重新拉取
    private void _OnBuyLotteryGoods(int errCode, BuyLotteryGoodsResult down = null)
    {
        if (errCode == 0)
        {
            ProtocolManager.Send(PackageType.GET_LOTTERY_DATA, null);
        }
    }

    private void _OnInterstellarLottery(int errCode, InterstellarLotteryDownList down = null)
    {
        if (errCode == 0 && down != null)
        {
            _interstellar = down.InterstellarLotteryList ?? new InterstellarLotteryDown[0];
        }
    }
}
