/*
 * Declares Player_rankCmd as command 21007, tagged with Pvp_rank_dataDown, which wraps a
 * Player_list array. Player_list has the same fields as Player_list_hero but no pet array.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(21007, typeof(Pvp_rank_dataDown), " 玩家等级和战斗力排行", false)]
	public class Player_rankCmd : Command {}
	public class Pvp_rank_dataDown
	{
		public Player_list[] rank_player_list;
	}
	public class Player_list
	{
		public String nickname ;
		public int power ;
		public long player_id ;
		public int player_level ;
		public int rank ;
		public int win_count ;
		public int playerIcon ;
    }
}
