/*
 * Groups the shop keeper's lines from the table at Init into lists keyed by shop type and speak
 * type, keeping table order within each list. GetSpeaks returns the stored list itself, so a
 * caller that changes it changes the cache. A combination with no lines gets a new empty list on
 * each call.
 */
using System.Collections.Generic;
using Basic.Managers;

// What the shop keeper says, by shop and moment (table client_data_shop_hint).
public class ShopBossSpeakManager : IManager
{
    public enum SpeakType
    {
        NORMAL = 0,     //打开或刷新商店
        SELL_OUT = 1,   //商品卖完
    }

    private static ShopBossSpeakManager _instance = new ShopBossSpeakManager();
    public static ShopBossSpeakManager Instance { get { return _instance; } }

    private Dictionary<int, List<string>> _speaks = new Dictionary<int, List<string>>();

    public void Init()
    {
        _speaks.Clear();
        foreach (ShopBossSpeakTplItem item in TPLManager.instance.shopBossSpeakTplItems ?? new ShopBossSpeakTplItem[0])
        {
            int key = _Key((ShopCommodity.ShopType)item.shop_type, (SpeakType)item.speak_type);
            if (!_speaks.ContainsKey(key))
            {
                _speaks[key] = new List<string>();
            }
            _speaks[key].Add(item.content);
        }
    }

    public void Clear()
    {
        _speaks.Clear();
    }

    // 该商店此时可说的话
    public List<string> GetSpeaks(ShopCommodity.ShopType shopType, SpeakType speakType)
    {
        List<string> list;
        return _speaks.TryGetValue(_Key(shopType, speakType), out list) ? list : new List<string>();
    }

    private static int _Key(ShopCommodity.ShopType shopType, SpeakType speakType)
    {
        // Packs both enums into one int; e.g. shop type 3 with SELL_OUT gives 31. Keys stay
        // distinct only while SpeakType values stay below 10.
        return (int)shopType * 10 + (int)speakType;
    }
}
