/*
 * Defines command 26002 with a null attribute type and no payload classes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26002, null, "重置远征",true)]
	public class ResetExpeditionDataCmd : Command
	{
	}
}
