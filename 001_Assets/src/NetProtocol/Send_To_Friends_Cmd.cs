/*
 * Defines command 29001, tagged with SendToFriendsDown. Up and Down each carry only a friendId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29001, typeof(SendToFriendsDown), "赠送好友信息",true)]
	public class Send_To_Friends_Cmd : Command
	{

	}
	public class SendToFriendsUp
	{
		public long friendId;
	}
	public class SendToFriendsDown
	{
		public long friendId;
	}
}
