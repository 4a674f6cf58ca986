/*
 * Holds one row of the equipment table as plain public fields and has no logic of its own; every
 * stat and cost is a whole number, and only the name, the description and the level-up item list
 * are strings.
 */
namespace NetProtocol
{
    // 16003 装备表的一行
    public class EquipTplDown
    {
        public int id;
        public string name;
        public string desc;
        public int icon;
        public int strength;
        public int intelligence;
        public int agility;
        public int maxhealth;
        public int maxenergy;
        public int attack;
        public int magic;
        public int defense;
        public int antimagic;
        public int phycrit;
        public int magiccrit;
        public int hpspeed;
        public int mpspeed;
        public int phypen;
        public int magicpen;
        public int vampire;
        public int cure;
        public int dodge;
        public int energycostdec;
        public int attackdistance;
        public int attackspeed;
        public int movespeed;
        public int forgingcost;
        public int forginglevel;
        public int lvup_need_coin;
        /// <summary>
        /// The items needed to level up arrive as a single string rather than an array, and nothing
        /// in this class parses it.
        /// </summary>
        public string lvup_need_items;
        public int gradeColor;
    }
}
