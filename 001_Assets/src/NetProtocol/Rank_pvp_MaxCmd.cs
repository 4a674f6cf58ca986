/*
 * Defines command 21009, tagged with Rank_pvp_MaxDown, which holds two int fields.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(21009, typeof(Rank_pvp_MaxDown), " 最高历史排名", true)]
	public class Rank_pvp_MaxCmd : Command {}
	public class Rank_pvp_MaxDown{
	public  int pvp_rankTimes;
	public  int pvp_diamond;
}
}
