/*
 * Defines command 30004, tagged with the array type Search_guildDown[]. Each entry holds a guild
 * id, name, member count and power.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(30004, typeof(Search_guildDown[]), "cancel join a guild", true)]
	public class Search_guildCmd : Command
	{
	}

	public class Search_guildDown
	{
		 public long guild_id;
        public String guild_name;
        public int member_count;
        public int power;
	}
}
