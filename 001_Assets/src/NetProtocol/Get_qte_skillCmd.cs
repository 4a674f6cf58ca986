using Basic.Net.Protocol;

namespace NetProtocol
{
    // 14000 获取QTE技能
    [Cmd(14000, null, "获取QTE技能", true)]
    public class Get_qte_skillCmd : Command
    {
    }
}
