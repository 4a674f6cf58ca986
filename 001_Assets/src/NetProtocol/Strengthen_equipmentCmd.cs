/*
 * Declares command 15535 without a reply type; Strengthen_equipmentUp sends one goods id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15535 锻造装备
    [Cmd(15535, null, "锻造装备", true)]
    public class Strengthen_equipmentCmd : Command
    {
    }

    public class Strengthen_equipmentUp
    {
        public int goodsId;
    }
}
