namespace NetProtocol
{
/// <summary>
/// 10032  快速登陆
/// </summary>
   public class QuickLoginUp
   {
        /// <summary>
        /// Both QuickLoginUp and MailLoginUp get DeviceLoginDown as their reply.
        /// </summary>
        public short sn;
        public string UDID;
   }

/// <summary>
/// 10033  邮箱登陆
/// </summary>
   public class MailLoginUp
   {
        public short sn;
        public string mail;
        public string psd;
        public string UDID;
   }
/// <summary>
/// 10034  找回密码
/// </summary>
   public class BackPsdByMailUp
   {
        /// <summary>
        /// BackPsdByMailCmd (10034) declares no reply payload.
        /// </summary>
        public short sn;
        public string mail;
   }
}
