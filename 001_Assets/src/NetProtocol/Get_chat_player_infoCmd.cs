/*
 * Binds command 13109, fetching a chat partner's info, to GetChatPlayerInfoDown; the request sends
 * a player id, and the reply carries an id with name, icon, level and guild.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 13109 获取聊天对象的信息
    [Cmd(13109, typeof(GetChatPlayerInfoDown), "获取聊天对象的信息", true)]
    public class Get_chat_player_infoCmd : Command
    {
    }

    public class GetChatPlayerInfoUp
    {
        public long playerId;
    }

    public class GetChatPlayerInfoDown
    {
        public long playerId;
        public string playerName;
        public string icon;
        public int level;
        public string guildName;
    }
}
