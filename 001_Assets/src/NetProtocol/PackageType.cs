/*
 * Collects the integer message IDs used on the wire, grouped by feature, where related IDs usually
 * share a thousands block, such as 10000 to 10034 for login. These are C# const fields, so their
 * values are copied into the code that reads them when it is compiled, and a change takes effect
 * only after that code is rebuilt. The Cmd attributes in the NetProtocol command classes repeat
 * the same numbers as literals, for example LoginCmd with 10000 and PingCmd with 10006, so editing
 * a value here leaves those attributes unchanged.
 */
namespace NetProtocol
{
	/// <summary>
	/// Holds only constants and no state. Within a group the entries are not always in numeric
	/// order, so check the whole group before choosing a new number.
	/// </summary>
	public class PackageType
	{
		/// <summary>
		/// 65000 and 65001 are the only values in the 65000 block.
		/// </summary>
		public const int GET_SERVER_LIST          = 65000;
		public const int SEND_ENTER_SERVER        = 65001;

        /// <summary>
        /// The 66000 block likewise holds just 66000 and 66001.
        /// </summary>
        public const int PUSH_LOG                 = 66000;
        public const int RECORD_GUIDE_ACTION      = 66001;

        /// <summary>
        /// The chat IDs run without gaps from 28001 to 28006, so 28007 is the first free value
        /// after them.
        /// </summary>
        public const int SEND_MSG_UPDATE          = 28001;
        public const int GET_MSG                  = 28002;
        public const int SHARE_FIGHT_DATA         = 28003;
        public const int UPDATE_MSG               = 28004;
        public const int CLOSE_CHAT               = 28005;
        public const int HAVE_NEW_PRIVATE_CHAT    = 28006;

        /// <summary>
        /// The 64000 block is spread over four groups: skill, hero and team, advance, and daily
        /// sign. Together they use 64001, 64004, 64005 and 64008 through 64018, leaving 64002,
        /// 64003, 64006 and 64007 unused here.
        /// </summary>
        public const int UPDATE_SKILL_TIME        = 64012;
        public const int SEND_BUY_SKILL           = 64015;

        /// <summary>
        /// The hero and team values here are 64001, 64004, 64005, 64008, 64009, 64013, 64016 and
        /// 64017.
        /// </summary>
        public const int UPDATE_HERO              = 64001;
		public const int UPDATE_TEAM              = 64004;
        public const int GET_TEAM                 = 64005;
        public const int GET_HERO                 = 64013;
        public const int SUB_SKILL                = 64009;
        public const int UPDATE_COLLECT           = 64008;
        public const int UPDATE_PHYSICAL_STRENGTH = 64016;
		public const int SUBTRACT_PHYSICAL_STRENGTH= 64017;

        /// <summary>
        /// The tutorial IDs are 33001 to 33003; refer to them by their spelling as written.
        /// </summary>
        public const int GET_TOTURIAL_PROCESS     = 33001;
        public const int COMPLETE_TOTURIAL        = 33002;
        public const int COVER_TOTURIAL           = 33003;

        /// <summary>
        /// SYSTEM_NOTICE is the only value in the 32000 block.
        /// </summary>
        public const int SYSTEM_NOTICE            = 32001;

        //成就
        public const int UPDATE_ACHIEVEMENT       = 31001;
        /// <summary>
        /// Together with UPDATE_ACHIEVEMENT above, the achievement IDs run from 31001 to 31003.
        /// </summary>
        public const int LING_ACHIEVEMENT         = 31002;
        public const int DIAN_ACHIEVEMENT         = 31003;

        // 邮箱相关
        public const int READ_MAIL              = 19002;
        /// <summary>
        /// Together with READ_MAIL, the mail IDs run from 19002 to 19006; 19001 does not appear in
        /// this class.
        /// </summary>
        public const int REMOVE_MAIL            = 19003;
        public const int UPDATE_MAILS           = 19004;
        public const int UPDATE_MAIL_STATUS     = 19005;
        public const int GET_MAIL_CONTENT       = 19006;

        //登录注册相关
        public const int PLATFORM_LOGIN           = 10000;
        /// <summary>
        /// The login block covers 10000 to 10009 and 10032 to 10034, but it is listed out of order:
        /// 10009 and 10032 to 10034 come before 10002. ReconnectCmd uses 10001, LogOutCmd 10007,
        /// QuickLoginCmd 10032 and MailLoginCmd 10033.
        /// </summary>
        public const int RECONNECT                = 10001;
        public const int DORVEVIA_QZONE_LOGIN      = 10009;
        public const int QUICK_LOGIN              = 10032;
        public const int MAIL_LOGIN               = 10033;
        public const int BACK_PSD_BY_MAIL         = 10034;
        public const int GET_ROLE_LIST            = 10002;
        public const int CREATE_ROLE              = 10003;
        public const int ENTER_GAME               = 10004;
        public const int HIDE_MODULE              = 10005;
		public const int PING                     = 10006;
        public const int LOGOUT                   = 10007;
        public const int GET_USER_INFORMATION     = 10008;

        /// <summary>
        /// 11000 and 11001 match the literals on BindMailCmd and BackPsdCmd.
        /// </summary>
        public const int BINDMAIL                 = 11000;
        public const int BACKPSD                  = 11001;

        //玩家信息相关
        public const int GET_PLAYER_INFO               = 13001;
        /// <summary>
        /// The 13000 block is shared with the exchange and rename entries further down, at 13100,
        /// 13101 and 13102. The player info values sit at 13001, 13017 to 13019 and 13103 to 13113.
        /// </summary>
        public const int UPDATE_PLAYER_INFO_LONG       = 13018;
        public const int UPDATE_PLAYER_INFO_STRING     = 13019;
        /// <summary>
        /// Here 13108 is listed before 13107, so scan the whole group rather than the last line to
        /// find the highest value.
        /// </summary>
        public const int GET_RECHARGE_ORDER_ID         = 13103;  
		public const int RECHARGE_SUCCESS              = 13104;
		public const int SET_JPUSH_FLAG                = 13105;
		public const int SEND_REWARD_CODE              = 13106;
        public const int SEND_ALL_FRIENDS_LISTS        = 13017;
		public const int SEND_BINDMSG                  = 13108;
		public const int GET_SERVER_MODE               = 13107;
        public const int GET_SOCIAL_MESSAGE            = 13019;
        public const int GET_CHAT_PLAYER_INFO          = 13109;
        public const int GET_CUMULATIVE_NUMBER_OF_RECHARGE = 13110;
        public const int GET_PLAYER_ICON_FRAME_LIST    = 13111;
        public const int GET_PLAYER_ICON_FRAME         = 13112;
        public const int SET_PLAYER_ICON_FRAME         = 13113;

        /// <summary>
        /// The QTE skill IDs are 14000 to 14002.
        /// </summary>
        public const int GET_QTE_SKILL                 = 14000;
        public const int SET_QTE_SKILL                 = 14001;
        public const int UPDATE_QTE_SKILL              = 14002;

        //背包相关
        public const int GET_ITEM_INFO                 = 15510;
        /// <summary>
        /// The backpack IDs lie in 15510 to 15550, with BACKPACK_CHANGE at 15140 outside that
        /// range; 15533 is unused.
        /// </summary>
        public const int ARRANGE_BACKPACK              = 15532;
        public const int SELL_GOODS                    = 15522;
        public const int BACKPACK_CHANGE               = 15140;
        public const int USE_GOODS                     = 15550;
        public const int EQUIPMENT_GOODS               = 15530;
        public const int UNLOAD_EQUIPMEMNT             = 15531;
        public const int UPDATA_EQUIPMENT              = 15529;
        public const int STRENGTHEN_EQUIPMENT          = 15535;
        public const int FORGING_EQUIPMENT             = 15534;
        public const int WEAR_EQUIP				       = 15536;
        public const int EQUIP_ENCHANTING              = 15537;
        public const int OPEN_BOX_RESULT	 	       = 15538;
        
        //副本相关
        public const int GET_COPY_DATA                 = 12900;
        /// <summary>
        /// Together with GET_COPY_DATA, 12900 to 12905 match the Cmd literals on the copy commands
        /// and the Get_copy_data and Wipe_copy request and reply types.
        /// </summary>
        public const int UPDATE_COPY_DATA              = 12901;
        public const int ENTER_COPY_DATA               = 12902;
        public const int GET_COPY_REWARD               = 12903;
        public const int WIPE_COPY                     = 12904;
        public const int RESET_ELITE_WIPE_TIMES        = 12905; 

        //进阶
        public const int APPLY_ADVANCE                 = 64010;
        /// <summary>
        /// The advance IDs take 64010 and 64011 from the shared 64000 block.
        /// </summary>
        public const int APPLY_EVOLUTION               = 64011;

        //商店
        public const int GET_SHOP_COMMODITY            = 15513;
        /// <summary>
        /// The shop IDs 15513, 15514, 15520 and 15521 interleave with the backpack IDs; for
        /// example, 15520 falls between GET_ITEM_INFO 15510 and SELL_GOODS 15522.
        /// </summary>
        public const int GET_SHOP_TIME                 = 15514;
        public const int BUY_SHOP_COMMODITY            = 15520;
        public const int REFRESH_SHOP_COMMODITY        = 15521;

        /// <summary>
        /// Each exchange has its step query in the 15000 block (15021, 15024) and its action in the
        /// 13100 range (13101, 13100).
        /// </summary>
        public const int GET_COIN_EXCHANGE_STEP	       = 15021;
		public const int COIN_EXCHANGE				   = 13101;

		public const int GET_PHY_STRENGTH_EXCHANGE_STEP	= 15024;
		public const int PHY_STRENGTH_EXCHANGE			= 13100;

		public const int PVP_REWARD_TPL				= 17001;
        /// <summary>
        /// This line declares two constants. 17001 to 17004 are shared with DAILY_SIGN_TPL at
        /// 17002.
        /// </summary>
        public const int ANOUNCEMENT                = 17003, INNER_NOTICES            = 17004;

        //竞技场
        public const int GUILD_RANK           = 21002;
        /// <summary>
        /// The arena ranks use 21002 to 21015; 21001 and 21005 do not appear.
        /// </summary>
        public const int GUILD_PLAYER_RANK    = 21003;
        public const int PVP_PLAYER_INFO      = 21004;
        public const int BUY_PVP_TIMES        = 21006;
        public const int PLAYER_RANK          = 21007;
		public const int PVP_FIGHT_NOTICE	  = 21008;	
		public const int PVP_MAX_RANK		  = 21009;
	    public const int PLAYER_PET			  = 21010;
	    public const int PVP_WIN_COUNT		  = 21011;
        public const int GUILD_ROBBED_RESOURCES_RANK = 21012;
        public const int GUILD_ACTIVITY_RANK         = 21013;
        public const int GUILD_A_INFO                = 21014;
        public const int GUILD_PLAYER_ROB_INFO       = 21015;

        /// <summary>
        /// The PVP challenge flow uses 22001 to 22004.
        /// </summary>
        public const int PVP_CHECK_CHALLENGE_TIME = 22001;
        public const int REQUEST_PVP_BATTLE       = 22002;
        public const int PVP_FIGHT_RESULT         = 22003;
        public const int CLEAR_PVP_CD_TIME        = 22004;
        
    	//工会
        public const int GUILD_CREATE             = 30001;
        /// <summary>
        /// The guild management IDs run from 30001 to 30020 and then 30024 to 30027; 30021 to 30023
        /// are unused here.
        /// </summary>
        public const int GUILD_APPLY_JOIN         = 30002;
        public const int GUILD_CANCEL_JOIN        = 30003;
        public const int SEARCH_GUILD             = 30004;
        public const int LVUP_GUILD_BUILDING      = 30005;
        public const int LVUP_ACC                 = 30006;
        public const int QUIT_GUILD               = 30007;
        public const int TRANS_GUILD_OWNER        = 30008;
        public const int GUILD_CONTRIBUTE         = 30009;
        public const int GET_GUILD                = 30010;
        public const int UPDATE_PLAYER_GUILD      = 30011;
        public const int PUBLISH_GUILD_NOTICE     = 30012;
        public const int GET_GUILD_MEMBER         = 30013;
        public const int DELETE_GUILD_MEMBER      = 30014;
        public const int ADD_GUILD_MEMBER         = 30015;
        public const int SET_GUILD_MANAGER        = 30016;
        public const int CANCEL_GUILD_MANAGER     = 30017;
        public const int VOTE_TECH_ATTR           = 30018;
        public const int CANCEL_LVUP_TECH_ATTR    = 30019;
        public const int BUY_GUILD_GOODS          = 30020;
        public const int GET_APPLIED_GUILDS       = 30024;
        public const int GET_APPLIED_MEMBER       = 30025;
        public const int REFUSAL_GUILD_MEMBER     = 30026;
        public const int GUILD_PLAYER_INFO        = 30027;

        /// <summary>
        /// The guild fight IDs span 30030 to 30045, with GUILD_ONESELF_INFO at 30000 listed among
        /// them. The team and setting IDs continue at 30100 to 30105.
        /// </summary>
        public const int GUILD_FIGHT_INFO               = 30030;
        public const int GUILD_FIGHT_OFFENSIVE          = 30031;
        public const int GUILD_FIGHT_OVER               = 30032;
        public const int GUILD_ONESELF_INFO             = 30000;
        public const int GUILD_FIGHT_CANCEL_LOCKING     = 30033;
        public const int GUILD_FIGHT_STATISTICS         = 30034;
        public const int GUILD_FIGHT                    = 30035;
        public const int GUILD_FIGHT_VIDEO              = 30036;
	    public const int GUILD_UPDATE_POWER     	    = 30037;
	    public const int GUILD_BE_REMOVED     			= 30038;
        public const int GUILD_FIGHT_TIME               = 30039;
        public const int GUILD_GET_APPLIERS_NUM         = 30040;
        public const int GUILD_GET_OPP_GUILD_RESOURCES  = 30041;
        public const int GUILD_GET_GUILD_FIGHT_STATUS   = 30042;
        public const int GUILD_SET_GUILD_APPLY_MODE     = 30043;
        public const int GUILD_GET_GUILD_APPLY_MODE     = 30044;
        public const int GUILD_OPEN_GUILD_FIGHT_PANEL_STATUS  = 30045;
        public const int GUILD_GET_GUILD_TEAMS          = 30100;
        public const int GUILD_EDITOR_GUILD_TEAMS       = 30101;
        public const int GUILD_CHANGE_GUILD_TEAMS       = 30102;
        public const int GUILD_FRAME_LIST               = 30103;
        public const int GUILD_USED_SETTING             = 30104;
        public const int GUILD_SET_SETTING              = 30105;

        //每日登陆
        public const int DAILY_SIGN_TPL           = 17002;
        /// <summary>
        /// The daily sign IDs are split: the template is 17002, and the reward and update are 64014
        /// and 64018 in the 64000 block.
        /// </summary>
        public const int DAILY_SIGN_REWARD        = 64014;
        public const int DAILY_SIGN_UPDATE        = 64018;

        //远征
        public const int GET_EXPEDITION_DATE      = 26000;
        /// <summary>
        /// The expedition IDs run from 26000 to 26007.
        /// </summary>
        public const int UPDATE_EXPEDITION_DATE   = 26001;
        public const int RESET_EXPEDITION_DATA    = 26002;
        public const int CHECK_EXPEDITION_HERO_DATE = 26003;
        public const int EXPEDITION_FIGHT         = 26004;
        public const int EXPEDITION_FIGHT_RESULT  = 26005;
        public const int GET_EXPEDITION_REWARD    = 26006;
        public const int SETUP_EXPEDITION_DIFFICULTY = 26007;
        
        //抽将
        public const int GET_LOTTERY_DATA         = 23001;
        /// <summary>
        /// The lottery IDs are 23001 to 23003.
        /// </summary>
        public const int BUY_LOTTERY_GOODS        = 23002;
        public const int GET_INTERSTELLAR_LOTTERY = 23003;

        //战斗录像
        public const int GET_FIGHT_RECORD         = 24000;
        /// <summary>
        /// The fight record IDs are 24000 and 24001.
        /// </summary>
        public const int REQUEST_FIGHT_DATA       = 24001;

        //GM工具
        public const int GM                       = 18001;
        //修改玩家昵称
        public const int MOTIFY_PLAYER_INFO       = 13102;

        //活动副本
        public const int GET_COPY_ACTIVE_DATA     = 27000;
        /// <summary>
        /// The activity copy IDs run from 27000 to 27004.
        /// </summary>
        public const int UPDATE_COPY_ACTIVE_DATA  = 27001;
        public const int COPY_ACTIVE_FIGHT_START  = 27002;
        public const int COPY_ACTIVE_FIGHT_OVER   = 27003;
        public const int GET_COPY_ACTIVE_DAY      = 27004;

        //推送服务
        public const int INFORMATION_PUSH_SERVICE = 34001;

        //邀请
        public const int SEND_INVITATION_CODE     = 25000;
        /// <summary>
        /// The invitation IDs are 25000 and 25001.
        /// </summary>
        public const int SEND_FB_INVITATION       = 25001;

        //资料更新
        public const int UPDATE_TPL               = 16000;
        /// <summary>
        /// The template updates run from 16000 to 16029, but 16007, 16014 and 16023 are missing, so
        /// the sequence is not dense.
        /// </summary>
        public const int UPDATE_ENCHANTING_TPL    = 16001;
        public const int UPDATE_SKILL_TPL         = 16002;
        public const int UPDATE_EQUIP_TPL         = 16003;
        public const int UPDATE_HEROTOSTONE_TPL   = 16004;
        public const int UPDATE_HORN_TPL          = 16005;
        public const int UPDATE_GOODS_TPL         = 16006;
        public const int UPDATE_COLOR_TPL         = 16008;
        public const int UPDATE_GUIDEHEROID_TPL   = 16009;
        public const int UPDATE_LOTTERYGOODS_TPL  = 16010;
        public const int UPDATE_VIP_TPL           = 16011;
        public const int UPDATE_PLAYERLVUP_TPL    = 16012;
        public const int UPDATE_OPENLIMIT_TPL     = 16013;
        public const int UPDATE_PVPREWARD_TPL     = 16015;
        public const int UPDATE_SHOPBOSSSPEAK_TPL = 16016;
        public const int UPDATE_COINEXCHANGE_TPL  = 16017;
        public const int UPDATE_PSSTRENGTHEXCHANGE_TPL = 16018;
        public const int UPDATE_SHOPCOMMONDITY_TPL = 16019;
        public const int UPDATE_TASK_TPL           = 16020;
        public const int UPDATE_VIPINTRODUCTION_TPL  = 16021;
        public const int UPDATE_ACTIVITYREWARD_TPL = 16022;
        public const int UPDATE_ELITE_TPL           = 16024;
        public const int UPDATE_NEW_ACTIVITY_TPL      = 16025;
        public const int UPDATE_FLASH_CARD_TPL      = 16026;
        public const int UPDATE_SEVEN_DAYS_TPL      = 16027;
        public const int UPDATE_QTE_TPL              = 16028;
        public const int UPDATE_BOX_LOTTERY_TPL      = 16029;

        //精彩活动
        public const int GET_ACTIVITY_LIST        = 35001;
        /// <summary>
        /// The activity list IDs are 35001 to 35003.
        /// </summary>
        public const int UPDATE_ACTIVITY_INFO     = 35002;
        public const int CLAIM_ACTIVITY_REWARDS   = 35003;

        //社交
        public const int GET_SOCIAL_INFO          = 29000;
        /// <summary>
        /// The social IDs are 29000 to 29007 and then 29010.
        /// </summary>
        public const int SEND_TO_FRIENDS          = 29001;
        public const int SEND_TO_FRIEND_BE        = 29002;
        public const int EXTRACT_FRIEND_GIFT      = 29003;
        public const int ABANDON_FRIEND_GIFT      = 29004;
        public const int REQUEST_FROM_FRIENDS     = 29005;
        public const int REQUEST_FROM_FRIENDS_BE  = 29006;
        public const int ABANDON_FRIEND_GIFT_CLAIM= 29007;
        public const int GET_FRIENDS_LIST         = 29010;
        

        //七日活动
        public const int GET_FLASH_CARD_DAYS      = 36000;
        /// <summary>
        /// The flash card IDs are 36000 to 36003.
        /// </summary>
        public const int GET_FLASH_CARD_INFO      = 36001;
        public const int RECV_FLASH_CARD          = 36002;
        public const int PRAY_FLASH_CARD          = 36003;
        
        //大乐透
        public const int GET_SUPERLOTTERY_STATE   = 37000;
        /// <summary>
        /// The super lottery IDs run from 37000 to 37007.
        /// </summary>
        public const int GET_SUPERLOTTERY_INFO    = 37001;
        public const int GET_SUPERLOTTERY_BONUS   = 37002;
        public const int SEND_SUPERLOTTERY_BET    = 37003;
        public const int OPEN_SUPERLOTTERY        = 37004;
        public const int GET_SUPERLOTTERY_IS_CLOSE  = 37005;
        public const int GET_SUPERLOTTERY_RESULT    = 37006;
        public const int GET_SUPERLOTTERY_REWARD    = 37007;
			                                                
	}
}
