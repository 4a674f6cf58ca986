/*
 * Defines command 23002, tagged with BuyLotteryGoodsResult. LotteryUp carries a goods id and a
 * byte flag, and the result lists items and heroes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(23002, typeof(BuyLotteryGoodsResult), "购买抽奖物品",true)]
	public class BuyLotteryGoodsCmd : Command{}
	public class LotteryUp{
		public int goodsId;
		/// <summary>
		/// Starts at 0, so a sender that never sets it sends 0.
		/// </summary>
		public byte isToturialLottery = 0;
	}
	public class BuyLotteryGoodsResult{
		public int lotteryId;
		public lotteryItem[] Item; 
		public lotteryHeroItem[] hero; 
	}
	
	public class lotteryHeroItem{
		public int heroId; 
	}
	
	public class lotteryItem
	{
		public int goodid;      // 物品Id
		public short count;       // 物品个数
	}
}
