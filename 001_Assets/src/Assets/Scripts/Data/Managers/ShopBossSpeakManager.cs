using System.Collections.Generic;
using Basic.Managers;

// What the shop keeper says, from the shop keeper table: by shop, by moment (entering, sold out) and by whether the player is a VIP of the hidden shop.
public class ShopBossSpeakManager : IManager
{
    public enum SpeakType
    {
        NORMAL = 1,     //打开或刷新商店
        SELL_OUT = 2,   //买光了
    }

    private static ShopBossSpeakManager _instance = new ShopBossSpeakManager();
    public static ShopBossSpeakManager Instance
    {
        get { return _instance; }
    }

    private Dictionary<string, List<string>> _speaks = new Dictionary<string, List<string>>();

    public void Init()
    {
        _speaks = new Dictionary<string, List<string>>();
        foreach (ShopBossSpeakTplItem item in TPLManager.instance.shopBossSpeakTplItems ?? new ShopBossSpeakTplItem[0])
        {
            string key = _Key((ShopCommodity.ShopType)item.shop_type, (SpeakType)item.speak_type, item.vip == 1);
            if (!_speaks.ContainsKey(key))
            {
                _speaks.Add(key, new List<string>());
            }
            _speaks[key].Add(item.content);
        }
    }

    public void Clear()
    {
        _speaks.Clear();
    }

    // 随机一句, 没有配置时为空串
    public string GetSpeak(ShopCommodity.ShopType shopType, SpeakType speakType, bool isVip)
    {
        List<string> list;
        if (!_speaks.TryGetValue(_Key(shopType, speakType, isVip), out list) || list.Count == 0)
        {
            return string.Empty;
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    private static string _Key(ShopCommodity.ShopType shopType, SpeakType speakType, bool isVip)
    {
        return (int)shopType + "_" + (int)speakType + "_" + (isVip ? 1 : 0);
    }
}
