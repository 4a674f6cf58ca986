/*
 * Defines command 22002, tagged with Request_pvp_battleDown. The Up class sends an opponent id and
 * an int array of heroes. The Down class returns a short factor, player names, icons and levels in
 * pairs numbered 1 and 2, an addExp value and a PVP_Opp_heroes array. Each opponent hero nests
 * skill and equip arrays keyed by byte slot positions.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(22002, typeof(Request_pvp_battleDown), "pvp战斗进入", true)]
	public class Request_pvp_battleCmd : Command
	{
		
	}
	public class Request_pvp_battleUp
	{
		public long opp_player_id;
        public int[] fightHeroList;
	}
	public class Request_pvp_battleDown
	{
		 public short factor; //伤害系数
        public long opp_player_id;
		public string playerName1;
		public string playerName2;
		public short playerIcon1;
		public short playerIcon2;
		/// <summary>
		/// Both levels are bytes, so each can hold only 0 to 255.
		/// </summary>
		public byte playerLevel1;
		public byte playerLevel2;
        public int addExp;
        public PVP_Opp_heroes[] opp_heroes;

	}
	public class PVP_Opp_heroes
    {
        public int hero_id;
        public int hero_grade;
        public int hero_star;
        public byte hero_lv;
        public PVP_Hero_skills[] hero_skills;
        public PVP_Hero_equips[] hero_equips;
	}
	public class PVP_Hero_skills
    {
        public byte hero_skill_pos;
        public int hero_skill_id;
	}
	public class PVP_Hero_equips
    {
        public byte hero_equip_pos;
        public int hero_equip_id;
        public int hero_ench_lv;
	}
}
