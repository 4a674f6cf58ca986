namespace NetProtocol
{
/// <summary>
/// 创建角色返回
/// </summary>
    public class CreatRoleResult
    {
        public long id;
    }
/// <summary>
/// 进入游戏返回
/// </summary>
    public class EnterGameDown
    {
        /// <summary>
        /// Payload of EnterGameCmd, id 10004. CreatRoleResult is the 10003 reply.
        /// </summary>
        public int curTimeZone;
        public int curTime;
    }

}
