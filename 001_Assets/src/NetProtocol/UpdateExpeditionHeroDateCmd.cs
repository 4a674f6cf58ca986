/*
 * Defines command 26001, tagged with UpdateExpeditionDateDown, which holds a short currentLevel
 * and a short getRewardCount.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26001, typeof(UpdateExpeditionDateDown), "更新远征关卡数据",true)]
	public class UpdateExpeditionHeroDateCmd : Command
	{
	}
	public class UpdateExpeditionDateDown{
		public short currentLevel;
		public short getRewardCount;
	}
}
