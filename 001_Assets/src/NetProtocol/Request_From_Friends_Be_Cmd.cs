/*
 * Defines command 29006, tagged with RequestFromFriendsBeDown, which holds a friendId and an int
 * time.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29006, typeof(RequestFromFriendsBeDown), "被索要好友信息",true)]
	public class Request_From_Friends_Be_Cmd : Command
	{

	}

	public class RequestFromFriendsBeDown
	{
		public long friendId;
		public int time;
	}
}
