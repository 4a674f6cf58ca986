/*
 * Defines command 29010, tagged with GetFriendListDown. The Up class sends platform and userId
 * pairs, and the Down class returns SocialInfoDown entries that pair a string userId with a long
 * playerId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(29010, typeof(GetFriendListDown), "拉取所有好友列表",true)]
	public class Get_Friend_List_Cmd : Command
	{

	}
    
	public class GetFriendListUp
	{
		public FacebookInfo[] facebookinfo;
	}
	public class FacebookInfo
	{
		public int platform;
		public string userId;
	}
	public class GetFriendListDown
	{
		public SocialInfoDown[] socialInfo;
	}
	public class SocialInfoDown
	{
		public string userId;
		public long playerId;
		public string nickName;
		public short icon;
		public short closer;
	}
}
