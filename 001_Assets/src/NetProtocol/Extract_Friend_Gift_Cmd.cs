/*
 * Defines command 29003, tagged with ExtractFriendGiftDown. Up and Down each carry only a
 * friendId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29003, typeof(ExtractFriendGiftDown), "领取好友体力",true)]
	public class Extract_Friend_Gift_Cmd : Command
	{

	}
	public class ExtractFriendGiftUp
	{
		public long friendId;
	}
	public class ExtractFriendGiftDown
	{
		public long friendId;
	}
}
