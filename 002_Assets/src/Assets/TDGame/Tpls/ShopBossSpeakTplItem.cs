// 商店老板说的话: 哪个商店, 什么时候说 (ShopBossSpeakManager.SpeakType)
[System.Serializable]
public class ShopBossSpeakTplItem
{
    /// <summary>
    /// Unity saves these fields by name; a renamed field reads empty.
    /// </summary>
    public int shop_type;
    public int speak_type;
    public string content;
}
