/*
 * Defines command 27000. Its Down class has the same three fields as Update_copy_active_dataDown,
 * which command 27001 uses.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(27000, typeof(Get_copy_active_dataDown), "拉取活动副本战斗",true)]
	public class Get_copy_active_dataCmd : Command{}
	public class Get_copy_active_dataUp{
		public byte type_id;		//副本活动Id
	}
	public class Get_copy_active_dataDown{
		public byte type_id;		//副本活动Id
		public int remain_time;		//剩余秒数
		public short times;			//第几次体力副本
	}
}
