/*
 * Defines command 30008, tagged with Trans_guild_ownerDown. The Up class carries a player_id, and
 * the Down class returns a player record with office, name, level, power, icon and vip level.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(30008, typeof(Trans_guild_ownerDown), "translate the owner to other",true)]
	public class Trans_guild_ownerCmd : Command
	{
	}
	public class Trans_guild_ownerUp
	{
		public long player_id;
	}
	public class Trans_guild_ownerDown
	{
		public long playrId ;
        public byte office;
        public String name;
        public int level;
        public int power;
        public int icon;
        public int vipLevel;
    }
}
