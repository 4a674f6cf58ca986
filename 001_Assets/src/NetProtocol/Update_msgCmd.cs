/*
 * Defines command 28004, tagged with Get_msgDown[]. Update_msg carries a byte type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28004, typeof(Get_msgDown[]), "update chat msg",true)]
	public class Update_msgCmd : Command{}
	public class Update_msg
    {
		public byte type;
	}
}
