/*
 * Defines command 23001, tagged with RequestLotteryData. It holds a free count, two int
 * timestamps, a weekly hero id and an array of daily hero ids.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(23001, typeof(RequestLotteryData), "抽奖道具信息",true)]
	public class RequestLotteryDataCmd : Command{}
	public class RequestLotteryData{
		public int freeCount;
		public int goldTimestamp;
		public int diamondTimestamp;
		public int weeklyHeroId;
		public int[] dailyHeroIds;
	}
}
