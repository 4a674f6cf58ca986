/*
 * Defines the replies for copy commands 12900 to 12904, which the Cmd attributes for those IDs map
 * to these types. Wipe_copyCmd expects an array of Wipe_copyDown. Update_copy_dataDown carries the
 * four Turn_data fields plus type, so it describes a single turn.
 */
namespace NetProtocol
{
/// <summary>
/// 12900  获得动态副本信息
/// </summary>
    public class Get_copy_dataDown
    {
        public byte type;
        public int left_wipe_times;//剩余今日可扫荡次数
        public Turn_data[] turn_data;
    }
    public class Turn_data
    {
        public int turn_id;
        public byte star;
        public short wipe_times_today;
        public short break_times_today;
    }
/// <summary>
/// 12901  更新副本数据
/// </summary>
    public class Update_copy_dataDown
    {
        public int turn_id;
        public byte star;
        public short wipe_times_today;
        public short break_times_today;
        public byte type;
    }

/// <summary>
/// 12902  进入副本
/// </summary>
    public class Enter_copy_dataDown
    {
		public short factor;
		public Enter_copy_data_Reward[] rewards;
    }
	public  class Enter_copy_data_Reward
	{
		public byte type;
		public int item_id;
		public int count;
	}

/// <summary>
/// 12904  扫荡副本
/// </summary>
    public class Wipe_copyDown
    {
		/// <summary>
		/// Wipe_reward and Wipe_other_reward have identical fields, but they are separate types, so
		/// each array deserializes into its own class.
		/// </summary>
		public Wipe_reward[] wipe_reward;
		public Wipe_other_reward[] wipe_other_reward;
    }
    public class Wipe_reward
    {
		public byte type;
		public int item_id;
		public int count;
    }
	public class Wipe_other_reward
	{
		public byte type;
		public int item_id;
		public int count;
	}
}
