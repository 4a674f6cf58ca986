namespace NetProtocol
{
/// <summary>
/// 10007  下线通知
/// </summary>
    public class LogOutData
    {
        /// <summary>
        /// Decoded as the payload of LogOutCmd, id 10007.
        /// </summary>
        public int reason;
    }
}
