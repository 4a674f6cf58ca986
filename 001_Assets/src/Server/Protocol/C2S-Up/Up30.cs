namespace NetProtocol
{
/// <summary>
/// 12900  获得动态副本信息
/// </summary>
   public class Get_copy_dataUp
   { 
        public byte type;
   }
/// <summary>
/// 12902  进入副本
/// </summary>
   public class Enter_copy_dataUp
   { 
        public int turn_id;
        public byte type;
        /// <summary>
        /// Hero ids as ints for entering the copy.
        /// </summary>
        public int[] heroes;
   }
/// <summary>
/// 12903  领取副本奖励
/// </summary>
   public class Get_copy_rewardUp
   { 
        public int turn_id;
        /// <summary>
        /// star is a short here, while the reply types carry star as a byte.
        /// </summary>
        public short star;
        public SpecialData process;
   }
/// <summary>
/// 12904  扫荡副本
/// </summary>
   public class Wipe_copyUp
   { 
        public int turn_id;
        public byte type;
        public short wipe_times;//扫荡次数
        public byte wipe_type;
   }
/// <summary>
/// 12905  重置精英扫荡次数
/// </summary>
   public class Reset_Elite_Wipe_TimeUp
   { 
        /// <summary>
        /// Reset_Elite_Wipe_TimeUpCmd (12905) declares this same type as its reply payload.
        /// </summary>
        public int turn_id;
        public byte type;
   }
}
