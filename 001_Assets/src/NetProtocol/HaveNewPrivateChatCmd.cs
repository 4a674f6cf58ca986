/*
 * Defines command 28006, tagged with HaveNewPrivateChatDown, which holds a single byte
 * haveNewPrivateChat.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28006, typeof(HaveNewPrivateChatDown), "Have New Private Chat",true)]
	public class HaveNewPrivateChatCmd : Command
	{
	}
	public class HaveNewPrivateChatDown
	{
		public byte haveNewPrivateChat;
	}
}
