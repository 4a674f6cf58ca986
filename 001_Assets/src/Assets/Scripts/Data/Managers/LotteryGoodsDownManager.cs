using System.Collections.Generic;
using NetProtocol;

// The result of the last draw (23002, given by the lottery proxy) and the heroes owned before it, to tell a new hero
// from one that turns into soul stones.
public class LotteryGoodsDownManager
{
    private static LotteryGoodsDownManager _instance = new LotteryGoodsDownManager();
    public static LotteryGoodsDownManager Instance { get { return _instance; } }

    public int LotteryId;
    public List<lotteryItem> downGoodsList = new List<lotteryItem>();
    public List<int> oldHeroTeam = new List<int>();

    public void UpdateData(BuyLotteryGoodsResult down)
    {
        LotteryId = down.lotteryId;
        downGoodsList = new List<lotteryItem>(down.Item ?? new lotteryItem[0]);
        oldHeroTeam = HeroManager.instance.mercenaries.ConvertAll(h => h.tplID);
    }

    public bool IsInOldTeam(int heroTplId)
    {
        return oldHeroTeam.Contains(heroTplId);
    }

    // 新手引导送的英雄
    public bool IsGuideHero(int heroTplId)
    {
        GuideHeroIdTPlItem[] guide = TPLManager.instance.guideHeroIdTplItems;
        if (guide == null || guide.Length == 0)
        {
            return false;
        }
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(guide[0].id);
        return goods != null && goods.subtype == heroTplId;
    }
}
