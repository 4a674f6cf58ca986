/*
 * Defines command 28001, tagged with Send_msg_down, which holds a byte chatTimes.
 * Send_msg_updateUp carries the message type, subtype, target id and content, plus name, level,
 * icon and fight fields.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28001, typeof(Send_msg_down), "send msg",true)]
	public class Send_msg_updateCmd : Command{}
	public class Send_msg_down
	{
		public byte chatTimes;
	}
	public class Send_msg_updateUp
	{
		public byte type;
		public byte subtype;
		public long targetPlayerId;
		public string content;
		public string name;
		public int level;
		public int icon;
		public long fightId;
		public bool isWin;
	}
}
