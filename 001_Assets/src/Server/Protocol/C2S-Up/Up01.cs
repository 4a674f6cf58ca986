/*
 * Holds the reconnect request fields for 10001; ReconnectCmd registers 10001 with a null reply
 * type.
 */
namespace NetProtocol
{
/// <summary>
/// 10001  重连
/// </summary>
   public class ReconnectUp
   {
        public short sn;
        public long playerId;
        public long gameId;
        public byte loginWay;
	    public string accName;
	    public string ticket;
        public long BindPlatform;
        public string BindUserId;
        public string UserName;
        public string FromDevice;
   }
}
