/*
 * Defines the request bodies for role creation and entering the game; EnterGameCmd answers the
 * latter with EnterGameDown.
 */
namespace NetProtocol
{
/// <summary>
///创建角色
/// </summary>
  public class CreatRole
     {
        public short sn;
     }
/// <summary>
///进入游戏
/// </summary>
   public class EnterGameEntity
    {
        public short sn;
        public long playerId;
        public long BindPlatform;
        public string BindUserId;
        public string UserName;
        public string FromDevice;
    }

}
