/*
 * Defines command 25000 with a null attribute type. InvitationCodeUp carries a code string.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(25000, null, "邀请码",true)]
	public class InvitationCodeUpCmd : Command
	{
		
	}
	public class InvitationCodeUp
	{
		public string code;
	}
}
