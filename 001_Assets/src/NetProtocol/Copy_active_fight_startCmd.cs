/*
 * Defines command 27002, tagged with Copy_active_fight_startDown. Up sends a copy id and a hero
 * array, and Down returns a short factor and a rewards array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(27002, typeof(Copy_active_fight_startDown), "发起活动副本战斗",true)]
	public class Copy_active_fight_startCmd : Command{}
	
	public class Copy_active_fight_startUp
	{
		public int copy_id;
        public int[] heros;
	}
	public class Copy_active_fight_startDown
	{
        public short factor;
        public Copy_active_fight_start_Reward[] rewards;
		
	}
	/// <summary>
	/// Each reward pairs a byte type with an int id and an int count.
	/// </summary>
	public class Copy_active_fight_start_Reward
	{
		public  byte reward_type;
        public  int reward_id;
        public  int reward_num;
	}
}
