/*
 * One row of the skill table received under 16002, tying a skill id to a hero_id; hurt and
 * skill_property_add arrive as strings rather than numbers.
 */
namespace NetProtocol
{
    // 16002 技能表的一行
    public class SkillTplDown
    {
        public int id;
        public int hero_id;
        public int positon;
        public int base_lvup_coin;
        public int coin_bylv;
        public int base_display;
        public int display_bylv;
        public string name;
        public string desc;
        public string detail_desc;
        public int icon;
        public string hurt;
        public string skill_property_add;
    }
}
