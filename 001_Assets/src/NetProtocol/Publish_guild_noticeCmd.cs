/*
 * Defines command 30012 with a null attribute type and no payload classes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(30012, null, "pulibsh notice in guild",true)]
	public class Publish_guild_noticeCmd : Command
	{
	}
}
