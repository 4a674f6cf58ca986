// 战队等级: 升到下一级累计需要的经验, 该等级英雄能升到的最高等级
[System.Serializable]
public class PlayerLevelUpTplItem
{
    /// <summary>
    /// Team level this row describes; exp and hero_max_lv apply to it.
    /// </summary>
    public int level;
    public int exp;
    public int hero_max_lv;
}
