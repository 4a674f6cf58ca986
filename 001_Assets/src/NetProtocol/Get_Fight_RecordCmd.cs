/*
 * Defines command 24000, whose attribute names the array type Get_Fight_RecordDown[]. Each record
 * holds a long id, a byte result, a rank change and opponent details.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(24000, typeof(Get_Fight_RecordDown[]), "获取PVP战斗录像",true)]
	public class Get_Fight_RecordCmd : Command
	{
	}

	public class Get_Fight_RecordDown 
	{
		public long fightRecordId;
		public byte win_or_lose; //胜负
		public int rank_change; //排名变化
		public String player_name; //对手名字
		public int player_level; // 对手等级
		public int fight_time; // 战斗时间
		public int player_icon; // 玩家头像
	}
}
