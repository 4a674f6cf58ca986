/*
 * Defines command 29007, whose Cmd attribute names AbandonFriendGiftClaimDown. Both payload
 * classes carry a single friendId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29007, typeof(AbandonFriendGiftClaimDown), "拒绝好友索要",true)]
	public class Abandon_Friend_Gift_Claim_Cmd : Command
	{
	}
	public class AbandonFriendGiftClaimUp
	{
		public long friendId;
	}
	public class AbandonFriendGiftClaimDown
	{
		public long friendId;
	}
}
