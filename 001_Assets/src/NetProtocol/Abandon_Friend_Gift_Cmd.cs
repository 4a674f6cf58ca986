/*
 * Defines command 29004 with AbandonFriendGiftDown as its attribute type. Up and Down each hold
 * one friendId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29004, typeof(AbandonFriendGiftDown), "拒绝好友体力",true)]
	public class Abandon_Friend_Gift_Cmd : Command
	{

	}
	public class AbandonFriendGiftUp
	{
		public long friendId;
	}
	public class AbandonFriendGiftDown
	{
		public long friendId;
	}
}
