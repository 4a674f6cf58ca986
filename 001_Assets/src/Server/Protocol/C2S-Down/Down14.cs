namespace NetProtocol
{
/// <summary>
/// 10006  Ping返回
/// </summary>
    public class PingResult
    {
        /// <summary>
        /// Signed 32-bit Unix seconds, so the largest value is 2147483647.
        /// </summary>
        public int unixtime;
    }
}
