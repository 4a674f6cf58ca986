/*
 * Defines command 22001 with a null type and false as the last attribute argument.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
	[Cmd(22001, null, "PVP查询剩余次数", false)]
	public class PVPCheckChallengeTime : Command
	{
	}
}
