using Basic.Net.Protocol;

namespace NetProtocol
{
    // 14002 更新QTE技能
    [Cmd(14002, typeof(QteSkillDown), "更新QTE技能", true)]
    public class Update_qte_skillCmd : Command
    {
    }
}
