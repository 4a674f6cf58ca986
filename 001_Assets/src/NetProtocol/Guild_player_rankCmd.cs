/*
 * Defines command 21003, tagged with Guild_player_rankDown, which pairs one myInfo entry with an
 * others array. Both use GuildPlayerRankItemInfo, which holds a player id, rank index, name, icon,
 * level and snatch_res.
 */
using Basic.Net.Protocol;
using System;

namespace NetProtocol
{
	[Cmd(21003, typeof(Guild_player_rankDown), "公会玩家排名", true)]
	public class Guild_player_rankCmd : Command
    {

    }

	public class Guild_player_rankDown
    {
        public GuildPlayerRankItemInfo myInfo;     
        public GuildPlayerRankItemInfo[] others;
    }

    public class GuildPlayerRankItemInfo
    {
        public long player_id;
        public int rank_index;
        public String nickname;
        public String icon;
        public int player_level;
        public int snatch_res;
    }
}
