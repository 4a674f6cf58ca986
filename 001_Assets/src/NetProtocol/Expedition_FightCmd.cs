/*
 * Defines command 26004, tagged with Expedition_FightDown. Expedition_FightUp carries an int array
 * of fight heroes. The Down class returns a short factor, an Opp_heroes array and an
 * Expedition_reward array. Each Opp_heroes nests its own Hero_skills and Hero_equips arrays, keyed
 * by byte slot positions.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26004, typeof(Expedition_FightDown), "发起远征战斗",true)]
	public class Expedition_FightCmd : Command
	{
	}
	public class Expedition_FightUp
    {
       
        public int[] fightHeroList;


	}
	public class Expedition_FightDown
    {
        public short factor;
        public Opp_heroes[] opp_heroes;

        public Expedition_reward[] expedition_reward;

    }
	public class Opp_heroes
    {
		public long hero_player_id;
        public int hero_id;
        public int hero_grade;
        public int hero_star;
        /// <summary>
        /// A byte, so this field cannot hold a level above 255.
        /// </summary>
        public byte hero_lv;
        public Hero_skills[] hero_skills;
        public Hero_equips[] hero_equips;
        public int hero_hp;
        public int hero_max_hp;
        public int hero_mp;
	}
	public class Hero_skills
    {
        public byte hero_skill_pos;
        public int hero_skill_id;
	}
	public class Hero_equips
    {
        public byte hero_equip_pos;
        public int hero_equip_id;

        public int hero_ench_exp;
		
	}
	public  class Expedition_reward
    {
        public byte type;
        public int item_id;
        public int count;
	}
}
