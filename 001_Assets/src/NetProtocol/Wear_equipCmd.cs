using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15536 穿装备
    [Cmd(15536, null, "穿装备", true)]
    public class Wear_equipCmd : Command
    {
    }
}
