/*
 * Defines command 28005, which passes null as its type and declares no payload.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28005, null, "close chat msg",true)]
	public class CloseChatCmd : Command{}
}
