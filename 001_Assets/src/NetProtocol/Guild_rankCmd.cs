/*
 * Defines command 21002, tagged with Guild_rankDown, which holds a byte isRead, a myInfo entry and
 * an others array. Command 21013 names the same type.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(21002, typeof(Guild_rankDown), "公会排名", true)]
	public class Guild_rankCmd : Command
    {

    }
	public class Guild_rankDown
    {
        public byte isRead;
        public GuildRankItemInfo myInfo;
        public GuildRankItemInfo[] others;
    }
    public class GuildRankItemInfo
    {
        public long guildId;
        public int rank_index;
        public String guild_name;
        public String icon;
        public int others;
    }
}
