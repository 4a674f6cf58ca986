/*
 * Defines command 26000, tagged with GetExpeditionDateDown. It reports level, counts, difficulty,
 * per-level reward money and a UsedHeroList array of hero hp and mp.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26000, typeof(GetExpeditionDateDown), "远征数据",true)]
	public class GetExpeditionDateCmd : Command
	{
	}
	public class GetExpeditionDateDown{
		public short currentLevel;
		public short remaindCount;
		public UsedHeroList[] usedHeroList;
		public int[] levelRewardMoney;
		public short getRewardCount;
        public byte difficulty;
	}
	public class UsedHeroList{
		public int heroTplId;
		public int heroHp;
		public short heroMp;
		public int maxHp;
	}
}
