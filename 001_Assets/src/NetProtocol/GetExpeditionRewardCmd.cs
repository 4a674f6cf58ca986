/*
 * Defines command 26006, whose attribute names the array type GetExpeditionRewardDown[] rather
 * than a single object.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26006, typeof(GetExpeditionRewardDown[]), "领取远征奖励",true)]
	public class GetExpeditionRewardCmd : Command
	{
	}
	public class GetExpeditionRewardDown{
		public byte type;
		public int itemTplId;
		public int itemNum;
	}
}
