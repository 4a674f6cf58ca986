/*
 * Defines command 28003, which reuses Request_fight_dataDown, the same type command 24001 names.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28003, typeof(Request_fight_dataDown), "聊天请求战报",true)]
	public class Share_fight_dataCmd : Command
	{
	}
}
