/*
 * Defines command 27003 with a null attribute type. It declares only an Up class, which holds a
 * short result and a SpecialData.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(27003, null, "活动副本战斗结算",true)]
	public class Copy_active_fight_overCmd : Command{}
	public class Copy_active_fight_overUp
	{
        public short fight_result;
        public SpecialData process;
	}
}
