/*
 * Defines command 27004, tagged with Get_copy_active_dayDown, which holds one byte day.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(27004, typeof(Get_copy_active_dayDown), "获取今天是星期几",true)]
	public class Get_copy_active_dayCmd : Command{}
	public class Get_copy_active_dayDown
    {
		public byte day;
	}
}
