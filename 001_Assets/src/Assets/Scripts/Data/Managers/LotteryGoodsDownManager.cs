using System;
using System.Collections.Generic;
using NetProtocol;

// What the last lottery draw gave (23002), and which heroes the player had before it (a hero had already turns into soul stones).
public class LotteryGoodsDownManager
{
    private static LotteryGoodsDownManager _instance = new LotteryGoodsDownManager();
    public static LotteryGoodsDownManager Instance
    {
        get { return _instance; }
    }

    private int _lotteryId;
    private List<lotteryItem> _downGoodsList = new List<lotteryItem>();
    private List<int> _oldHeroTeam = new List<int>();

    public int LotteryId
    {
        get { return _lotteryId; }
    }

    public List<lotteryItem> downGoodsList
    {
        get { return _downGoodsList; }
    }

    // 抽奖前已拥有的英雄; 展示时抽到的新英雄也加进来
    public List<int> oldHeroTeam
    {
        get { return _oldHeroTeam; }
    }

    public void UpdateData(BuyLotteryGoodsResult down)
    {
        _lotteryId = down.lotteryId;
        _downGoodsList = down.Item == null ? new List<lotteryItem>() : new List<lotteryItem>(down.Item);
        List<int> newHeroes = down.hero == null ? new List<int>() : new List<lotteryHeroItem>(down.hero).ConvertAll(h => h.heroId);
        _oldHeroTeam = HeroManager.instance.mercenaries.ConvertAll(h => h.tplID).FindAll(id => !newHeroes.Contains(id));
    }

    public bool IsInOldTeam(int heroId)
    {
        return _oldHeroTeam.Contains(heroId);
    }

    // 新手引导送的英雄
    public bool IsGuideHero(int heroId)
    {
        return Array.Exists(TPLManager.instance.guideHeroIdTplItems ?? new GuideHeroIdTPlItem[0], g =>
        {
            GoodsEntity goods = ItemManager.instance.GetGoodsEntity(g.id);
            return goods != null && goods.subtype == heroId;
        });
    }
}
