namespace NetProtocol
{
/// <summary>
/// 10033  邮箱登陆
/// </summary>
   public class DeviceLoginDown
   {
        /// <summary>
        /// Shared by QuickLoginCmd and MailLoginCmd, so fields must suit both replies.
        /// </summary>
        public short result;//0成功 1服务器没有指定udid账户
        public long userId;//玩家账户Id
        public string udid;//UDID
        public string mail;//邮箱账户
        public int onlineTime;
        public PlayerBaseData[] playerBaseData;
   }
}
