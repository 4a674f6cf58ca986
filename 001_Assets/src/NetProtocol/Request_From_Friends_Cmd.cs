/*
 * Defines command 29005, tagged with RequestFromFriendsDown. Up and Down each carry only a
 * friendId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29005, typeof(RequestFromFriendsDown), "索要好友信息",true)]
	public class Request_From_Friends_Cmd : Command
	{

	}
	public class RequestFromFriendsUp
	{
		public long friendId;
	}
	public class RequestFromFriendsDown
	{
		public long friendId;
	}
}
