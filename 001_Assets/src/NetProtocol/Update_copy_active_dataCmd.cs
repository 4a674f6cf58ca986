/*
 * Defines command 27001. Its Down class has the same three fields as Get_copy_active_dataDown,
 * which command 27000 uses.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(27001, typeof(Update_copy_active_dataDown), "更新活动副本战斗",true)]
	public class Update_copy_active_dataCmd : Command{}
	public class Update_copy_active_dataDown{
		public byte type_id;		//副本活动Id
		public int remain_time;		//剩余秒数
		public short times;			//第几次体力副本
	}
}
