/*
 * Defines command 21004, tagged with Pvp_player_infoDown and with false as its last attribute
 * argument. The Down class holds pvp counters and ranks plus a Player_list_hero array, and each
 * opponent in it carries its own Player_pet_list array.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(21004, typeof(Pvp_player_infoDown), "PVP玩家信息", false)]
	public class Pvp_player_infoCmd : Command {}
	public class Pvp_player_infoDown{
	public int pvp_times ;
	public int pvp_max_time;
	public int pvp_internal_time;
	public Player_list_hero[] pvp_fight_players ;
	public int last_rank;
	public int pvp_rank;
	public int buy_pvp_time;
}
public class Player_list_hero{
	public String nickname ;
	public int power ;
	public long player_id ;
	public int player_level ;
	public int rank ;
	public int win_count ;
	public int playerIcon ;
	public Player_pet_list[] player_pet_list;
}
}
