// 商店老板说的话: 哪个商店, 什么时候说 (ShopBossSpeakManager.SpeakType), 是否对达到隐藏商店VIP等级的玩家说, 内容
[System.Serializable]
public class ShopBossSpeakTplItem
{
    public int id;
    public int shop_type;
    public int speak_type;
    public int vip;
    public string content;
}
