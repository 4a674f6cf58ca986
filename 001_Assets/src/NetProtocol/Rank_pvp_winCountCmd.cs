/*
 * Defines command 21011, tagged with Rank_pvp_winCountDown, which holds a byte array winCount.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(21011, typeof(Rank_pvp_winCountDown), " PVP胜利次数", true)]
	public class Rank_pvp_winCountCmd : Command {}
	public class Rank_pvp_winCountDown{
	public byte[] winCount ;
}
}
