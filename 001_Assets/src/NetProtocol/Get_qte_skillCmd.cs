/*
 * Binds command 14000, fetching QTE skills, to QteSkillDown; SetQteSkillUp sends a usingQte byte
 * of the same type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 14000 获取QTE技能
    [Cmd(14000, typeof(QteSkillDown), "获取QTE技能", true)]
    public class Get_qte_skillCmd : Command
    {
    }

    // 已解锁的QTE和正在使用的QTE (0 为没有)
    public class QteSkillDown
    {
        public byte usingQte;
        public byte[] qteIds;
    }
}
