/*
 * Unity asset of guild expedition bosses, each named and linked to an array of hero ids.
 */
using UnityEngine;

public class GuildExpeditionTpl : ScriptableObject {
    public GuildExpeditionTplItem[] tpls;
}

[System.Serializable]
public class GuildExpeditionTplItem
{
    public string bossName;           //boss的名字
    public int[] referredHeroId;       //boss的转换的之前的原型组
}
