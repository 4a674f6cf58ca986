/*
 * Defines command 26003, tagged with CheckExpeditionHeroDateDown. The Up class sends a short
 * level, and the Down class returns a level with player details and an EnemyHeroList array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(26003, typeof(CheckExpeditionHeroDateDown), "查看关卡英雄队伍",true)]
	public class CheckExpeditionHeroDateCmd : Command
	{
	}
	public class CheckExpeditionHeroDateUp{
		public short level;
	}
	public class CheckExpeditionHeroDateDown{
		public short level;
		public long playerId;
		public short icon;
        public int playerLevel;
        public string playerName;
        public EnemyHeroList[] otherHeroList;
        public string guildName;
    }
	/// <summary>
	/// One entry per hero in otherHeroList, holding both its current and its max hp.
	/// </summary>
	public class EnemyHeroList
    {
        public int heroTplId;
        public int heroLevel;
        public byte heroStar;
        public int heroGrade;
        public int heroCurrentHp;
        public int heroMaxHp;
    }
}
