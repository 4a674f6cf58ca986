/*
 * Defines command 23003, tagged with InterstellarLotteryDownList. That class wraps an array of
 * entries, each holding two ids and a byte ifBought flag.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(23003, typeof(InterstellarLotteryDownList), "获取星际旅行商人信息",true)]
	public class GetInterstellarLotteryCmd : Command{}
	public class InterstellarLotteryDownList{
		public InterstellarLotteryDown[] InterstellarLotteryList;
	}
	public class InterstellarLotteryDown{
		public  int  id;
		public  int  goodsId;
		public  byte  ifBought;
	}
}
