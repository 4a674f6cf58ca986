/// <summary>
/// One skill template row. Its two methods scale a base value linearly by level, one for the
/// description text and one for the attribute bonus.
/// </summary>
[System.Serializable]
public class SkillTplItem
{
    public int id;
    public int hero_id;
    public int positon;
    public int base_lvup_coin;      //升级基础费用
    public int coin_bylv;           //每级增加的费用
    public int base_display;        //描述中的基础数值
    public int display_bylv;        //描述中每级增加的数值
    public string name;
    public string desc;
    public string detail_desc;      //{0}处填入该等级的数值
    public int icon;
    public string hurt;
    public string skill_property_add;   //属性id,基础值,每级增加值

    public string ReturnDetailDesc(int level)
    {
        string text = detail_desc ?? "";
        // Every "{0}" is replaced; base_display 10, display_bylv 3 and level 4 give "22".
        return text.Replace("{0}", (base_display + display_bylv * level).ToString());
    }

    // {属性id, 该等级的加成}; 没有加成时属性id为空
    public string[] ReturnSkillPropertyAdd(int level)
    {
        if (string.IsNullOrEmpty(skill_property_add))
        {
            return new string[] { "", "0" };
        }
        string[] parts = skill_property_add.Split(',');
        // "5,100,20" at level 3 gives {"5","160"}. With only two parts the bonus is the base
        // alone, and with one part parts[1] throws.
        int value = int.Parse(parts[1]) + (parts.Length > 2 ? int.Parse(parts[2]) * level : 0);
        return new string[] { parts[0], value.ToString() };
    }
}
