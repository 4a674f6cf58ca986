/*
 * Defines command 21013, which reuses Guild_rankDown, the same type command 21002 names.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21013, typeof(Guild_rankDown), "公会活跃度排名榜", true)]
    public class Guild_activityRankCmd : Command { }
}
