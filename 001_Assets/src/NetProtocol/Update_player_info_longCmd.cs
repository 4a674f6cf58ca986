/*
 * Binds command 13018, a server push, to UpdatePlayerDate_L, which carries one named value as a
 * 64-bit long.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13018 服务器推送玩家的一项数值信息变化
    [Cmd(13018, typeof(UpdatePlayerDate_L), "更新玩家数值信息", true)]
    public class Update_player_info_longCmd : Command
    {
    }

    // name 为 PlayerData 的字段名
    public class UpdatePlayerDate_L
    {
        public string name;
        public long value;
    }
}
