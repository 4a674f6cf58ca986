/*
 * Declares command 14001 without a reply type; SetQteSkillUp sends one QTE id byte.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 14001 设置使用的QTE技能
    [Cmd(14001, null, "设置使用的QTE技能", true)]
    public class Set_qte_skillCmd : Command
    {
    }

    public class SetQteSkillUp
    {
        public byte usingQte;
    }
}
