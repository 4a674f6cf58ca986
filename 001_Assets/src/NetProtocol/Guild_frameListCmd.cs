/*
 * Defines command 30103 with GetPlayerFrameList as its attribute type and no payload classes of
 * its own.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(30103, typeof(GetPlayerFrameList), "获取公会边框可用列表", true)]
    public class Guild_frameListCmd : Command
    {

    }
}
