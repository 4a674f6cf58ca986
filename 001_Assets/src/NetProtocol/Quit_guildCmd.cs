/*
 * Defines command 30007 with a null attribute type and no payload classes.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(30007, null, "quit guild", true)]
	public class Quit_guildCmd : Command
	{
    }
}
