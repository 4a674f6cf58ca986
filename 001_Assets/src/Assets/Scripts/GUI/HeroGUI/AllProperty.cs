// 英雄的一项属性: 自身的, 装备加的, 技能加的
public class AllProperty
{
    /// <summary>
    /// Filled by HeroManager.GetHeroAllPropertyData; a part with no such value is 0.
    /// </summary>
    public string heroPropertyName;
    public int heroProperty;
    public int equipsProperty;
    public int skillProperty;
}
