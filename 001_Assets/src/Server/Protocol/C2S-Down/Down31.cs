/*
 * Holds the 13001 player info reply, which GetPlayerInfoCmd maps to PlayerData. Before
 * deserialization fills it, playerId and playerLevel start at 1.
 */
namespace NetProtocol
{
/// <summary>
/// 13001  PlayerData
/// </summary>
    public class PlayerData
    {
        public long playerId = 1;
        
        public string playerName;

        public int playerLevel = 1;

        public int playerExp;
        
        public int playerCoin;
        
        public int playerDiamond;

        public byte playerVipLevel;

        public int playerPhysicalStrength;

        public int playerMaxPhysicalStrength;

        public short status;

		public int playerPVPPoints;//竞技场积分

		public int playerExpeditionPoints;//远征积分

        public int playerContribute;//贡献
        
        public short playerIcon;
        
        public int playerIconFrame;
        
        public short playerexchangePs;

        public short playerexchangeCoin;

        public int playerVIPExp;

        public byte hadMotifyName;

        public byte jpushFlag;

		public int vipTime;

		public string clientIp;

        /// <summary>
        /// Takes the experience from PlayerManager.me but the level from this instance. For
        /// example, at level 3 with me.playerExp 1500 and a level 2 entry exp of 1000, the result
        /// is 500; at level 1 or below the raw exp is returned.
        /// </summary>
        public int playerShowExp
        {
            get
            {
                if (PlayerManager.me.playerLevel <= 1)
                {
                    return PlayerManager.me.playerExp;
                }
                else
                {
                    return PlayerManager.me.playerExp - PlayerManager.instance.GetPlayerLevelUpData(playerLevel - 1).exp;
                }
            }
        }

    }
}
