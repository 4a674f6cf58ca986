/*
 * Data only: one array of ids and no logic.
 */
namespace NetProtocol
{
    // 30103 公会可用的边框 (物品id)
    public class GetPlayerFrameList
    {
        public int[] guildFrameIds;
    }
}
