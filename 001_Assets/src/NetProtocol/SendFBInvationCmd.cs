/*
 * Defines command 25001 with a null type. Its Up class sends a long platformId and a userId
 * string.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(25001, null, "FB邀请",true)]
	public class SendFBInvationCmd : Command
	{
		
	}
	public class SendFBInvationUp
	{
		public long platformId;
		public string userId;
	}
}
