namespace NetProtocol
{
/// <summary>
/// 11000  绑定邮箱
/// </summary>
   public class BindMailUp
   {
        public short sn;
        public string mail;
   }
/// <summary>
/// 11001  找回密码
/// </summary>
   public class InGameBackPsdByMailUp
   {
        /// <summary>
        /// Same fields as BackPsdByMailUp, but it goes with BackPsdCmd, id 11001.
        /// </summary>
        public short sn;
        public string mail;
   }
}
