/*
 * Defines command 26007 with a null attribute type and no payload classes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(26007, null, "设置远征难度", true)]
    public class SetupExpeditionDifficultyCmd : Command
    {
    }
}
