/*
 * Defines command 29000, tagged with GetSocialInfoDown, which holds six FriendGift arrays. Every
 * entry in them is a long id plus an int time.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29000, typeof(GetSocialInfoDown), "上线拉取社交信息",true)]
	public class Get_Social_Info_Cmd : Command
	{

	}
	
	public class GetSocialInfoDown
	{
		public FriendGift[] present;
		public FriendGift[] presentBe;
		public FriendGift[] extract;
		public FriendGift[] abandon;
		public FriendGift[] claim;
		public FriendGift[] claimBe;
	}
	public class FriendGift
	{
		public long id;
		public int time;
	}
}
