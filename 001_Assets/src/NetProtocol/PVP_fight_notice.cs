/*
 * Defines command 21008 with a null attribute type and no payload classes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(21008, null, "Pvp被打提示", true)]
	public class PVP_fight_notice : Command {
	
}
}
