/*
 * Defines command 29002, tagged with SendToFriendBeDown, which holds a friendId and an int time.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29002, typeof(SendToFriendBeDown), "被赠送好友信息",true)]
	public class Send_To_Friend_Be_Cmd : Command
	{

	}
	
	public class SendToFriendBeDown
	{
		public long friendId;
		public int time;
	}
}
