namespace NetProtocol
{
/// <summary>
/// 10000  登陆协议
/// </summary>
   public class PlatformLoginUp
   {
        /// <summary>
        /// Request for LoginCmd, id 10000. The reply decodes as PlayerBaseData[].
        /// </summary>
        public short sn;
        public long gameId;
        public int time;
        public string platformAccount;//平台账号
        public string ticket;//平台账号验证
        public byte loginWay;//登录方式 1:facebook, 2:vk, 0：web平台
   }
/// <summary>
/// 10009  登陆协议
/// </summary>
   public class PlatformQzoneLoginUp
   {
        /// <summary>
        /// Request for LoginQzoneCmd, id 10009.
        /// </summary>
        public string openid;
        public string openkey;
        public string pf;
        public string pfkey;

   }
}
