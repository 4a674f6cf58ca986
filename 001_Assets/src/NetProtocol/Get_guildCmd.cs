/*
 * Defines command 30010, tagged with Get_guildDown, a flat record of guild stats and strings.
 * Get_guildUp carries a guild_id.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(30010, typeof(Get_guildDown), "get guild information",true)]
	public class Get_guildCmd : Command
	{
	}
	public class Get_guildUp
	{
		public  long guild_id;
        /// <summary>
        /// Declaring the long constructor removes the implicit parameterless one in C#, so this
        /// empty constructor keeps new Get_guildUp() compiling.
        /// </summary>
        public Get_guildUp()
        { }
        public Get_guildUp(long guildId)
        {
            guild_id = guildId;
        }
	}
	public class Get_guildDown
	{
		 public long guild_id;
        public String guild_name;
        public int member_count;
        public int res;
        public int power;
        public int rank;
        public int total_rank;
        public int win;
        public int lose;
        public String notice;
        public byte agreeMode;
        public String icon;
        public string boos;
    }
}
