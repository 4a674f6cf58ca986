namespace NetProtocol
{
/// <summary>
/// 11000  绑定邮箱
/// </summary>
   public class BindMailDown
   {
        /// <summary>
        /// Reply of BindMailCmd, id 11000. The request type is BindMailUp.
        /// </summary>
        public long userId;//玩家账户Id
        public string mail;
        public string psd;
   }
}
