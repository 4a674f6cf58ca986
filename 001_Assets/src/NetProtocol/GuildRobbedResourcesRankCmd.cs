/*
 * Defines command 21012, tagged with GuildRobbedResourcesRankDown. It holds one myInfo entry and
 * an others array of the same item type, each with a guild id, rank index, name, icon and
 * robbedRes.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
    [Cmd(21012, typeof(GuildRobbedResourcesRankDown), "公会资源抢夺排名", true)]
    public class GuildRobbedResourcesRankCmd : Command
    {

    }

    public class GuildRobbedResourcesRankDown
    {
        public GuildRobbedResourcesRankItemInfo myInfo;
        public GuildRobbedResourcesRankItemInfo[] others;
    }
    public class GuildRobbedResourcesRankItemInfo
    {
        public long guildId;
        public int rankIndex;
        public String guildName;
        public String icon;
        public int robbedRes;
    }
}
