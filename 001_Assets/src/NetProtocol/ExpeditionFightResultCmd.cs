/*
 * Defines command 26005 with a null attribute type. Its Up class reports a short result, surviving
 * heroes with hp and mp, lost hero ids and SpecialData.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26005, null, "远征战斗结算",true)]
	public class ExpeditionFightResultCmd : Command
	{
	}
	public class ExpeditionFightResultUp{
        public short fightResult;
        public WinPlayerList[] winPlayerList;
        public LostPlayerList[] lostPlayerList;
        public SpecialData process;
	}
	public class WinPlayerList{
		public int heroTplId;
		public int heroHp;
		public short heroMp;
        public int heroMaxHp;
	}
	/// <summary>
	/// Holds only heroTplId, without the hp and mp fields of WinPlayerList.
	/// </summary>
	public class LostPlayerList{
		public int heroTplId;
	}
}
