/*
 * Defines command 28002, tagged with Get_msg_list, which wraps a byte chatTimes and a Get_msgDown
 * array. Command 28004 names Get_msgDown[] directly.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(28002, typeof(Get_msg_list), "get chat msg",true)]
	public class Get_msgCmd : Command{}
	public class Get_msgUp
	{
		public byte type;
	}
	public class Get_msg_list
	{
		public byte chatTimes;
		public Get_msgDown[] chatList;
	}
	/// <summary>
	/// Command 28004 also uses this type, so changing its fields affects both commands.
	/// </summary>
	public class Get_msgDown
	{
		public byte type;
		public byte subtype;
		public long fromPlayerId;
		public long toPlayerId;
		public string icon;
		public string name;
		public string toPlayerName;
		public short level;
		public string content;
		public int time;
		public string nametwo;
		public int leveltwo;
		public int icontwo;
		public long fightId;
		public bool isWin;
	}
}
