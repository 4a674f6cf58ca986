using UnityEngine;
using Basic.Net.Protocol;

/**
 * 工会命令
 * */
namespace NetProtocol
{
    /// <summary>
    /// 公告发布请求
    /// </summary>
    public class Publish_guild_noticeUp
    {
        /// <summary>
        /// 公告内容
        /// </summary>
        public string notice;
    }

    /// <summary>
    /// 查看会员
    /// </summary>
    [Cmd(30013, typeof(Get_guild_memberDown[]), "get members of guild", true)]
    public class Get_guild_memberCmd : Command
    {

    }

    /// <summary>
    /// 查看会员请求
    /// </summary>
    public class Get_guild_memberUp
    {
        /// <summary>
        /// 工会ID
        /// </summary>
        public long guild_id;
    }

    /// <summary>
    /// Element of the array returned by 30013.
    /// </summary>
    public class Get_guild_memberDown
    {
        /// <summary>
        /// 职位
        /// </summary>
        public byte office;

        /// <summary>
        /// 成员ID
        /// </summary>
        public long player_id;

        /// <summary>
        /// 成员名
        /// </summary>
        public string player_name;

        /// <summary>
        /// 成员等级
        /// </summary>
        public int player_lv;

        /// <summary>
        /// 成员战斗力
        /// </summary>
        public int player_power;

        /// <summary>
        /// 成员头像Id(废弃,改用头像框)
        /// </summary>
        public int player_icon;
        /// <summary>
        /// 头像框ID
        /// </summary>
        public int player_vip;
    }


    /// <summary>
    /// 把成员踢出工会
    /// </summary>
    [Cmd(30014, null, "delete guild member", true)]
    public class Delete_guild_memberCmd : Command
    {
    }

    /// <summary>
    /// 把成员踢出工会请求
    /// </summary>
    public class Delete_guild_memberUp
    {
        /// <remarks>
        /// 接收[1:1024]以内的玩家ID
        /// </remarks>
        public long player_id;
    }

    /// <summary>
    /// 添加成员
    /// </summary>
    [Cmd(30015, null, "add guild member", true)]
    public class Add_guild_memberCmd : Command
    {
    }

    /// <summary>
    /// 添加成员请求
    /// </summary>
    public class Add_guild_memberUp
    {
        /// <summary>
        /// 接收[1:1024]以内的玩家ID
        /// </summary>
        public long player_id;
    }

    /// <summary>
    /// 设置工会管理员
    /// </summary>
    [Cmd(30016, null, "set guild manager", true)]
    public class Set_guild_managerCmd : Command
    {
    }

    /// <summary>
    /// 设置工会管理员请求
    /// </summary>
    public class Set_guild_managerUp
    {
        /// <summary>
        /// 成员ID
        /// </summary>
        public long player_id;
    }

    /// <summary>
    /// 取消工会管理员
    /// </summary>
    [Cmd(30017, null, "cancel guild manager", true)]
    public class Cancel_guild_managerCmd : Command
    {
    }

    /// <summary>
    /// 取消工会管理员请求
    /// </summary>
    public class Cancel_guild_managerUp
    {
        /// <summary>
        /// 成员ID
        /// </summary>
        public long player_id;
    }

    /// <summary>
    /// 投票科技升级
    /// </summary>
    [Cmd(30018, null, "vote tech attr to lv up", true)]
    public class Vote_tech_attrCmd : Command
    {
    }

    /// <summary>
    /// 投票科技升级请求
    /// </summary>
    public class Vote_tech_attrUp
    {
        /// <summary>
        /// 1 - attack 2 - defend 3 - awkward 4 - resist 5 - pjSuper
        /// </summary>
        public int attr;
    }

    /// <summary>
    /// 投票取消科技升级
    /// </summary>
    [Cmd(30019, null, "vote tech attr to lv up", true)]
    public class Cancel_lvup_tech_attrCmd : Command
    {
    }

    /// <summary>
    /// 投票取消科技升级
    /// </summary>
    public class Cancel_lvup_tech_attrUp
    {
        /// <summary>
        /// 1 - attack 2 - defend 3 - awkward 4 - resist 5 - pjSuper
        /// </summary>
        public int attr;
    }

    /// <summary>
    /// 购买工会商城中的商品
    /// </summary>
    [Cmd(30020, null, "buy in guild shop", true)]
    public class Buy_guild_goodsCmd : Command
    {
    }

    /// <summary>
    /// 购买工会商城中的商品请求
    /// </summary>
    public class Buy_guild_goodsUp
    {

        /// <summary>
        /// 商品id
        /// </summary>
        public int goods_id;
    }


    /// <summary>
    /// 查询已申请的工会
    /// </summary>
    [Cmd(30024, typeof(Get_applied_guildsDown[]), "get guild ids the player applying", true)]
    public class Get_applied_guildsCmd : Command
    {
    }

    /// <summary>
    /// 查询已申请的工会
    /// </summary>
    public class Get_applied_guildsDown
    {
        /// <summary>
        /// 工会ID
        /// </summary>
        public long guild_id;
    }

    /// <summary>
    /// 查询已申请成员
    /// </summary>
    [Cmd(30025, typeof(Get_applied_memberDowm), "get guild ids the player applying", true)]
    public class Get_applied_memberCmd : Command
    {
    }

    /// <summary>
    /// Element of Get_applied_memberDowm.memberInfos.
    /// </summary>
    public class AppliedMemberInfo
    {
        /// <summary>
        /// 申请玩家唯一id
        /// </summary>
        public long player_id;
        /// <summary>
        /// 申请玩家昵称
        /// </summary>
        public string player_name;
        /// <summary>
        /// 申请玩家等级
        /// </summary>
        public int player_lv;
        /// <summary>
        /// 申请玩家战力
        /// </summary>
        public int player_power;
    }

    /// <summary>
    /// Reply for 30025. It is a single object, unlike the array that 30024 returns.
    /// </summary>
    public class Get_applied_memberDowm
    {
        /// <summary>
        /// Null until assigned. An empty array and null must both be handled.
        /// </summary>
        public AppliedMemberInfo[] memberInfos;
        /// <summary>
        /// A byte, the same width as GuildGetAppliersNumDown.step.
        /// </summary>
        public byte applyStep;
    }

    /// <summary>
    /// 拒绝加入工会
    /// </summary>
    [Cmd(30026, null, "refusal guild member", true)]
    public class Refusal_guild_memberCmd : Command
    {
    }

    /// <summary>
    /// 拒绝加入工会请求
    /// </summary>
    public class Refusal_guild_memberUp
    {
        /// <summary>
        /// 玩家id
        /// </summary>
        /// <remarks>
        /// 接收[1:1024]以内的玩家ID
        /// </remarks>
        public long[] player_id;
    }


    //公会中玩家信息
    [Cmd(30027, typeof(Guild_player_infoDown), "GUILD_PLAYER_INFO", true)]
    public class Guild_player_infoCmd : Command
    {
    }

    //公会中玩家信息请求
    public class Guild_player_infoUp
    {
        /// <summary>
        /// 玩家唯一id
        /// </summary>
        public long player_id;

        /// <summary>
        /// 0:公会招募，1:查看别人
        /// </summary>
        public byte type;
    }

    //公会中玩家信息请求回复
    public class Guild_player_infoDown
    {
        /// <summary>
        /// Starts at 1, not 0, so a check for 0 won't treat an unfilled instance as empty.
        /// </summary>
        public long id = 1;
        /// <summary>
        /// Starts as an empty string rather than null, so string calls on an unfilled instance
        /// don't throw.
        /// </summary>
        public string nickname = string.Empty;
        /// <summary>
        /// Starts at 1, so an unfilled instance reads as level 1.
        /// </summary>
        public int level = 1;

        /// <summary>
        /// 头像框在活动表中的ID
        /// </summary>
        public short icon;

        /// <summary>
        /// An int, the same width as the power fields in the member rows.
        /// </summary>
        public int power;
        /// <summary>
        /// A byte here but an int in Guild_oneself_infoDown.office, so values above 255 fit there
        /// but not here.
        /// </summary>
        public byte office;

        /// <summary>
        /// Null until assigned. Check it before iterating.
        /// </summary>
        public GuildMercenaryTeam[] teams;
    }

    /// <summary>
    /// 不是查询信息时下面的字段为0
    /// </summary>
    public class GuildMercenaryTeam
    {
        /// <summary>
        /// A byte team id, the same width as PlayerTeams.teamId and GuildTeam.teamID.
        /// </summary>
        public byte teamId;
        /// <summary>
        /// Null until assigned. Check it before iterating.
        /// </summary>
        public GuildMercenary[] heros;
    }

    /// <summary>
    /// One hero in a guild player's team, as carried in GuildMercenaryTeam.heros.
    /// </summary>
    public class GuildMercenary
    {
        /// <summary>
        /// An int pet id, the same type as Update_heroDown.pet_id.
        /// </summary>
        public int petId;
        /// <summary>
        /// A byte, so the grade ranges from 0 to 255.
        /// </summary>
        public byte grade;
        public int level;
        /// <summary>
        /// A byte star value, the same width as PlayerHero.star.
        /// </summary>
        public byte star;
        public int queue;
    }


    //公会战信息
    [Cmd(30030, typeof(Guild_fight_infoDown), "GUILD_fight_INFO", true)]
    public class Guild_fight_infoCmd : Command
    {
    }

    //公会战信息请求
    public class Guild_fight_infoUp
    {
        /// <summary>
        /// 请求的页面
        /// </summary>
        public byte page;
    }

    //公会战信息请求回复
    public class Guild_fight_infoDown
    {
        /// <summary>
        /// 面板类型:0 开战前, 1 匹配 2分组, 3公会战开始前, 4公会战开始, 5公会战结束
        /// </summary>
        public byte type;
        /// <summary>
        /// 公会战开战时间戳
        /// </summary>
        public long fightStartTime;
        /// <summary>
        /// 当前操作截止时间戳
        /// </summary>
        public long endTime;
        /// <summary>
        /// 当前可领取的奖励进度          
        /// </summary>
        public byte rewardsIndex;
        /// <summary>
        /// 当前进度领取是剩余人数        
        /// </summary>
        public int rewardsRemain;
        /// <summary>
        /// 公会战第一名
        /// </summary>
        public short rank;
        /// <summary>
        /// 敌人品质信息
        /// </summary>
        public promoteEnemyPlayerInfo[] enemyPlayerInfo;

    }
    /// <summary>
    /// Groups enemy players under one byte type. The enemyPlayerInfo array holds that group's
    /// players.
    /// </summary>
    public class promoteEnemyPlayerInfo
    {
        public byte type;
        /// <summary>
        /// Null until assigned. An empty group and a missing array must both be handled.
        /// </summary>
        public EnemyPlayerInfo[] enemyPlayerInfo;
    }
    /// <summary>
    /// One opponent row. Its icon is a short, while guild member rows use int ids.
    /// </summary>
    public class EnemyPlayerInfo
    {
        /// <summary>
        /// 加入类型
        /// </summary>
        public byte addReason;
        /// <summary>
        /// 是否可被攻击
        /// </summary>
        public byte canFight;
        /// <summary>
        /// 战斗力
        /// </summary>
        public int power;
        /// <summary>
        /// 掠夺的灵脉数
        /// </summary>
        public int point;
        /// <summary>
        /// 增益状态buff
        /// </summary>
        public int buff;
        /// <summary>
        /// 对手玩家ID
        /// </summary>
        public long playerId;
        /// <summary>
        /// 对手玩家头像ID
        /// </summary>
        public short icon;
        /// <summary>
        /// 对手玩家等級
        /// </summary>
        public int level;
        /// <summary>
        /// 对手玩家昵称
        /// </summary>
        public string nickname;
        /// <summary>
        /// 对手工会名
        /// </summary>
        public string guildName;
        /// <summary>
        /// 对手玩家工会职位
        /// </summary>
        public byte office;

        /// <summary>
        /// Null until assigned. Check it before iterating.
        /// </summary>
        public PlayerTeams[] teams;
    }

    /// <summary>
    /// 对方的队伍(3个)
    /// </summary>
    public class PlayerTeams
    {
        /// <summary>
        /// 队伍id
        /// </summary>
        public byte teamId;
        /// <summary>
        /// 当前队伍上的5个英雄状态
        /// </summary>
        public PlayerHero[] heros;
    }

    /// <summary>
    /// 对方队伍中的英雄信息
    /// </summary>
    public class PlayerHero
    {
        /// <summary>
        /// 英雄的id
        /// </summary>
        public int cfg_id;
        /// <summary>
        /// 英雄的等级
        /// </summary>
        public int level;
        /// <summary>
        /// 英雄的星级
        /// </summary>
        public byte star;
        /// <summary>
        /// 英雄的品质
        /// </summary>
        public int color;
        /// <summary>
        /// 英雄的当前血量
        /// </summary>
        public int hp;
        /// <summary>
        /// 英雄的最大血量
        /// </summary>
        public int hp_limit;
    }



    /// <summary>
    /// 公会战侦察请求
    /// </summary>
    [Cmd(30031, null, "Guild_fight_offensive", true)]
    public class Guild_fight_offensiveCmd : Command
    {
    }

    /// <summary>
    /// 公会战侦察请求请求
    /// </summary>
    public class Guild_fight_offensiveUp
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public long playerId;
    }

    /// <summary>
    /// 打完公会战
    /// </summary>
    [Cmd(30032, typeof(GuildFightOverDown), "公会战打完", true)]
    public class GuildFightOverCmd : Command
    {
    }
    /// <summary>
    /// 公会战战斗结果
    /// </summary>
    public class GuildFightOverUp
    {

        /// <summary>
        /// 攻防列表
        /// </summary>
        public GuildFightOverItem[] items;

        public SpecialData[] process;

        /// <summary>
        /// Raw bytes, the same type that GuildFightVideoDown.video returns.
        /// </summary>
        public byte[] video;
    }

    /// <summary>
    /// 公会战战斗结果明细
    /// </summary>
    public class GuildFightOverItem
    {

        /// <summary>
        /// 第几小轮
        /// </summary>
        public byte round;

        /// <summary>
        /// 结果 0,平局，1成功，2挫败
        /// </summary>
        public short fightResult;

        /// <summary>
        /// 胜利的玩家人数
        /// </summary>
        public WinPlayerList[] winPlayerList;

        /// <summary>
        /// 失败的玩家人数
        /// </summary>
        public LostPlayerList[] lostPlayerList;
    }

    /// <summary>
    /// 公会战结束返回信息
    /// </summary>
    public class GuildFightOverDown
    {
        /// <summary>
        /// 玩家掠夺的资源点数
        /// </summary>
        public int resourcePoints;
    }

    //工会中玩家自己信息
    [Cmd(30000, typeof(Guild_oneself_infoDown), "GUILD_ONESELF_INFO", false)]
    public class Guild_oneself_infoCmd : Command
    {
    }

    //工会中玩家自己信息请求回复
    public class Guild_oneself_infoDown
    {
        /// <summary>
        /// 玩家工会Id
        /// </summary>
        public long guildId;
        /// <summary>
        /// 玩家工会名
        /// </summary>
        public string guildName;
        /// <summary>
        /// 玩家在工会中的职位
        /// </summary>
        public int office;
        /// <summary>
        /// 玩家掠夺的灵脉数
        /// </summary>
        public int point;

        public int robPoint;

        /// <summary>
        /// 玩家剩余可发起侦察次数
        /// </summary>
        public short atkTimes;
        /// <summary>
        /// 玩家下次恢复侦察次数的时间
        /// </summary>
        public int atkTime;

        public int buffAdd;

        public int robPointLastRound;
    }

    /// <summary>
    /// No reply type is registered for 30033.
    /// </summary>
    [Cmd(30033, null, "GUILD_FIGHT_CANCEL_LOCKING", true)]
    public class Guild_fight_cancel_lockingCmd : Command
    {

    }

    /// <summary>
    /// Request body for 30033. Unlike its neighbours it has no Up suffix, so search for it by this
    /// exact name.
    /// </summary>
    public class Guild_fight_cancel_locking
    {
        /// <summary>
        /// A long player id, the same type as Guild_fight_offensiveUp.playerId.
        /// </summary>
        public long playerId;
    }

    /// <summary>
    /// 请求工会战统计数据
    /// </summary>
    [Cmd(30034, typeof(Guild_fight_statistics[]), "GUILD_FIGHT_STATISTICS", true)]
    public class Guild_fight_statisticsCmd : Command
    {

    }

    /// <summary>
    /// 请求返回
    /// </summary>
    public class Guild_fight_statistics
    {
        /// <summary>
        /// A byte, so one list can hold at most 256 distinct ids, from 0 to 255.
        /// </summary>
        public byte id;
        public string offensiveName;
        public string defendName;
        public byte result;
        public int plunderRes;
        /// <summary>
        /// A long, the same type that GuildFightVideoUp.videoTimeStamp takes.
        /// </summary>
        public long video_time_stamp;
    }

    /// <summary>
    /// 公会战斗
    /// </summary>
    [Cmd(30035, typeof(Guild_FightDown), "GUILD_FIGHT", true)]
    public class Guild_fight_cmd : Command
    {

    }

    /// <summary>
    /// 公会战斗请求
    /// </summary>
    public class Guild_FightUp
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public long playerId;
        /// <summary>
        /// 出站英雄
        /// </summary>
        public Guild_FightRoundItem[] rounds;
    }

    /// <summary>
    /// 每一小轮中玩家出站的英雄
    /// </summary>
    public class Guild_FightRoundItem
    {
        /// <summary>
        /// A byte round number. Guild_FightOppRound in the reply carries the same byte field.
        /// </summary>
        public byte round;
        /// <summary>
        /// Int hero ids, the same type as PlayerHero.cfg_id and GuildMercenary.petId.
        /// </summary>
        public int[] heroIds;
    }

    /// <summary>
    /// Reply for 30035. Its array fields stay null until assigned.
    /// </summary>
    public class Guild_FightDown
    {
        /// <summary>
        /// A short, so the factor stays within -32768 to 32767.
        /// </summary>
        public short factor;
        public Guild_FightOppRound[] rounds;
        public Expedition_reward[] expedition_reward;
    }

    public class Guild_FightOppRound
    {
        /// <summary>
        /// A byte, matching Guild_FightRoundItem.round in the request.
        /// </summary>
        public byte round;
        /// <summary>
        /// Null until assigned. Check it before iterating.
        /// </summary>
        public Opp_heroes[] opp_heroes;
    }

    /// <summary>
    /// 查询公会战的时间
    /// </summary>
    [Cmd(30039, typeof(Guild_FightTimeDown), "GUILD_FIGHT_TIME", true)]
    public class GuildFightTimeCmd : Command
    {

    }

    /// <summary>
    /// These countdowns are long, while GuildFightStatusDown carries its countdowns as int.
    /// </summary>
    public class Guild_FightTimeDown
    {
        /// <summary>
        /// 公会战开始倒计时
        /// </summary>
        public long RemainStart;
        /// <summary>
        /// 公会战结束倒计时
        /// </summary>
        public long RemainOver;

        /// <summary>
        /// rewardsIndex is a byte here, as in GuildFightStatusDown and Guild_fight_infoDown, so it
        /// caps at 255.
        /// </summary>
        public byte rewardsIndex;
        /// <summary>
        /// rewardsRemain is an int in all three messages that carry it.
        /// </summary>
        public int rewardsRemain;
    }

    /// <summary>
    /// 获取公会战的录相
    /// </summary>
    [Cmd(30036, typeof(GuildFightVideoDown), "获取公会战录相", true)]
    public class GuildFightVideoCmd : Command
    {
    }

    /// <summary>
    /// 获取公会战录相请求
    /// </summary>
    public class GuildFightVideoUp
    {
        /// <summary>
        /// 录象折叠时间戳
        /// </summary>
        public long videoTimeStamp;
    }

    /// <summary>
    /// 获得公会战的录相返回
    /// </summary>
    public class GuildFightVideoDown
    {
        /// <summary>
        /// 录像
        /// </summary>
        public byte[] video;
    }

    /// <summary>
    /// 更新公会战力
    /// </summary>
    [Cmd(30037, typeof(GuildUpdatePowreDown), "更新公会战力", true)]
    public class GuildUpdatePowerCmd : Command
    {
    }

    /// <summary>
    /// 更新公会战力返回值
    /// </summary>
    public class GuildUpdatePowreDown
    {
        /// <summary>
        /// 自身战力
        /// </summary>
        public int power;
    }

    /// <summary>
    /// 更新敌对公会资源
    /// </summary>
    [Cmd(30041, typeof(GuildUpdateOppGuildResourcesDown), "更新敌对公会资源", true)]
    public class GuildUpdateOppGuildSourcesCmd : Command
    {
    }

    /// <summary>
    /// Reply for 30041. type and winMark are separate bytes, so each must be read on its own.
    /// </summary>
    public class GuildUpdateOppGuildResourcesDown
    {
        /// <summary>
        /// 敌对公会名
        /// </summary>
        public string oppGuildName;
        /// <summary>
        /// 敌对公会公会战排名
        /// </summary>
        public int rank;
        /// <summary>
        /// 玩家公会项目改变类型 1为胜利，2为失败
        /// </summary>
        public byte type;
        /// <summary>
        /// 敌对公会剩余资源
        /// </summary>
        public int resources;
        /// <summary>
        /// 是否胜利了 0表示没赢得，1表示赢得
        /// </summary>
        public byte winMark;
    }

    /// <summary>
    /// 被移除出公会
    /// </summary>
    [Cmd(30038, typeof(GuildBeRemovedDown), "被移除出公会", true)]
    public class GuildBeRemovedCmd : Command
    {
    }

    /// <summary>
    /// 被移除出公会
    /// </summary>
    public class GuildBeRemovedDown
    {

    }

    /// <summary>
    /// 获取公会申请人数
    /// </summary>
    [Cmd(30040, typeof(GuildGetAppliersNumDown), "获陬公会申请人数", true)]
    public class GuildGetAppliersNumCmd : Command
    {
    }

    /// <summary>
    /// Reply for 30040. step is a byte, like Get_applied_memberDowm.applyStep.
    /// </summary>
    public class GuildGetAppliersNumDown
    {
        /// <summary>
        /// 公会申请人数
        /// </summary>
        public int num;
        /// <summary>
        /// 公会战状态
        /// </summary>
        public byte step;
    }

    /// <summary>
    /// 获取公会战状态
    /// </summary>
    [Cmd(30042, typeof(GuildFightStatusDown), "获取公会战状态", true)]
    public class GuildFightStatusCmd : Command
    {
    }

    /// <summary>
    /// 获取公会战状态返回
    /// </summary>
    public class GuildFightStatusDown
    {
        /// <summary>
        /// 0：匹配时期 1：打白银组 2：打黄金组 3：公会战正式开始
        /// </summary>
        public byte type;
        /// <summary>
        /// 距离开战
        /// </summary>
        public int startRemain;
        /// <summary>
        /// 距离结束
        /// </summary>
        public int endRemain;
        /// <summary>
        /// 公会领取奖励index
        /// </summary>
        public byte rewardsIndex;
        /// <summary>
        /// 个人领取奖励index
        /// </summary>
        public int rewardsRemain;
    }

    /// <summary>
    /// 设置公会是否必须审批
    /// </summary>
    [Cmd(30043, typeof(GetGuildApplyModeDown), "设置公会申请批准模式", true)]
    public class GuildSetGuildApplyModeCmd : Command
    {
    }

    /// <summary>
    /// Request body for 30043. Its autoAgree has the same byte width as the reply's.
    /// </summary>
    public class SetGuildApplyModeUp
    {
        /// <summary>
        /// 免批准标记 0为需要批准 1为不需要批准
        /// </summary>
        public byte autoAgree;
    }


    /// <summary>
    /// 设置是否已打开公会战面板
    /// </summary>
    [Cmd(30045, null, "设置打开公会战面板的状态", true)]
    public class GuildOpenGuildFightPanelStatusCmd : Command
    {
    }

    /// <summary>
    /// 设置是否已打开公会战面板
    /// </summary>
    public class OpenGuildFightPanelStatusUp
    {
        /// <summary>
        /// 帮会战面板是否打开  0关闭 1打开
        /// </summary>
        public byte status;
    }

    /// <summary>
    /// 获取公会是否必须审批
    /// </summary>
    [Cmd(30044, typeof(GetGuildApplyModeDown), "获取公会申请批准模式", true)]
    public class GuildGetGuildApplyModeCmd : Command
    {
    }

    /// <summary>
    /// 获取公会申请批准模式
    /// </summary>
    public class GetGuildApplyModeDown
    {
        /// <summary>
        /// Reply type for both 30043 (set) and 30044 (get). Any field change affects both commands.
        /// </summary>
        public byte autoAgree;
    }

    /// <summary>
    /// 获取玩家的公会编排队伍信息
    /// </summary>
    [Cmd(30100, typeof(GetGuildTeamDown), "获取公会队伍信息", true)]
    public class GetGuildTeamCmd : Command
    {

    }

    /// <summary>
    /// 获取玩家的公会编排队伍信息返回
    /// </summary>
    public class GetGuildTeamDown
    {
        /// <summary>
        /// 公会可编排队伍的最大数量
        /// </summary>
        public byte maxGuildEditorTeamCount;
        /// <summary>
        /// maxGuildEditorTeamCount above is a byte, so it can announce at most 255 teams.
        /// </summary>
        public GuildTeam[] teams;
    }

    /// <summary>
    /// 公会编排队伍信息
    /// </summary>
    public class GuildTeam
    {
        /// <summary>
        /// 队伍编号
        /// </summary>
        public byte teamID;
        /// <summary>
        /// 队伍中的成员
        /// </summary>
        public int[] teamersId;
    }

    /// <summary>
    /// 请求编排公会队伍信息
    /// </summary>
    [Cmd(30101, typeof(EditorGuildTeamUp[]), "编辑公会队伍信息", true)]
    public class EditorGuildTeamCmd : Command
    {

    }

    /// <summary>
    /// 请求编排公会队伍信息
    /// </summary>
    public class EditorGuildTeamUp
    {
        /// <summary>
        /// 队伍编号
        /// </summary>
        public byte teamID;
        /// <summary>
        /// 队伍中的成员
        /// </summary>
        public int[] teamersId;
    }

    /// <summary>
    /// 切换公会战中的队伍
    /// </summary>
    [Cmd(30102, typeof(ChangeGuildTeamUp), "切换公会队伍信息", true)]
    public class ChangeGuildTeamCmd : Command
    {

    }

    /// <summary>
    /// 请求切换公会战中的队伍
    /// </summary>
    public class ChangeGuildTeamUp
    {
        /// <summary>
        /// 要切换出的队伍
        /// </summary>
        public byte from;
        /// <summary>
        /// 要切换到的队伍
        /// </summary>
        public byte to;
    }

    // ***************************************************册子
    //更新成就信息
    [Cmd(31001, typeof(Update_achievementDown[]), "update_achievement", true)]
    public class Update_achievementCmd : Command
    {

    }

    //更新成就信息返回
    public class Update_achievementDown
    {
        /// <summary>
        /// 成就id
        /// </summary>
        public int id;
        /// <summary>
        /// 状态0进行中1已完成2已领取
        /// </summary>
        public byte status;
        /// <summary>
        /// 统计数_(操作次数，随成就类型而变化)
        /// </summary>
        public int progress;
    }
    //领取成就
    [Cmd(31002, typeof(Ling_achievementDown[]), "ling_achievement", true)]
    public class Ling_achievementCmd : Command
    {

    }

    //领取成就请求
    public class Ling_achievementUp
    {
        /// <summary>
        /// 成就ID
        /// </summary>
        public int[] id;
    }

    //领取成就请求返回
    public class Ling_achievementDown
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public int goods_id;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int num;
    }

    //领取成就返回
    [Cmd(31003, typeof(Dian_achievementDown), "sum_achievement", true)]
    public class Dian_achievementCmd : Command
    {

    }

    //领取成就成功返回
    public class Dian_achievementDown
    {
        /// <summary>
        /// 成就点
        /// </summary>
        public int sum;
    }

    //系统公告
    [Cmd(32001, typeof(System_noticeDown), "update_achievement", true)]
    public class System_noticeCmd : Command
    {

    }

    //系统公告返回
    public class System_noticeDown
    {
        /// <summary>
        /// The params arrive only as strings, so numeric values must be parsed back.
        /// </summary>
        public int notice_id;
        /// <summary>
        /// Null until assigned, even for a notice with no params.
        /// </summary>
        public string[] notice_params;
    }
    // ***************************************************新手引导
    //获取引导进度
    [Cmd(33001, typeof(Get_toturial_processDown), "get the process of toturial", true)]
    public class Get_toturial_processCmd : Command
    {

    }

    //获得引导进度
    public class Get_toturial_processDown
    {
        /// <summary>
        /// 进度id
        /// </summary>
        public int[] process;
    }

    //完成引导
    [Cmd(33002, null, "set the toturial's complition", true)]
    public class Complete_toturialCmd : Command
    {

    }

    //完成引导
    public class Complete_toturialUp
    {
        /// <summary>
        /// 进度id
        /// </summary>
        public int process;
    }

    //覆盖进度
    [Cmd(33003, null, "cover the toturial's complition", true)]
    public class Cover_toturialCmd : Command
    {

    }

    //覆盖进度
    public class Cover_toturialUp
    {
        /// <summary>
        /// 进度id
        /// </summary>
        public int[] process;
    }

    // ***************************************************消息推送
    //消息推送
    [Cmd(34001, null, "消息推送", true)]
    public class Information_push_serviceCmd : Command
    {

    }

    //消息推送请求
    public class Information_push_serviceUp
    {
        /// <summary>
        /// 用临时ID换真实ID
        /// </summary>
        public string token_id;
    }


    // ***************************************************Activity
    //活动通知
    [Cmd(35001, typeof(UpdateActivityDown[]), "Update New Activity", true)]
    public class UpdateActivityCmd : Command
    {

    }

    //活动通知返回
    public class UpdateActivityDown
    {

        /// <summary>
        /// 活动id
        /// </summary>
        public int id;
        /// <summary>
        /// 活动的当前状态。0为活动进行中，1为到达活动的累积上限领取完毕，2为活动倒计时开启
        /// </summary>
        public byte status;
        /// <summary>
        /// 活动的进度.活动条件的累积次数
        /// </summary>
        public int progress;
        /// <summary>
        /// 活动剩余的结束时间(秒为单位)
        /// </summary>
        public int leftSeconds;
        /// <summary>
        /// 活动的所有的领取的礼包下标状态
        /// </summary>
        public int[] pickedRewards;
    }

    // 领取活动奖励
    [Cmd(35003, typeof(ClaimActivityRewardsDown), "Claim Activity Rewards", true)]
    public class ClaimActivityRewardsCmd : Command
    {

    }

    //领取活动奖励 请求
    public class ClaimActivityRewardsUp
    {

        /// <summary>
        /// 活动的id,根据此id来寻找需要领取的活动奖励
        /// </summary>
        public int id;

        /// <summary>
        /// 活动的进度
        /// </summary>
        public int progress;

    }

    //领取活动奖励 返回
    public class ClaimActivityRewardsDown
    {
        /// <summary>
        /// 结果,1为成功,2为结束
        /// </summary>
        public byte result;

        /// <summary>
        /// 请求的活动ID
        /// </summary>
        public int activityId;

        /// <summary>
        /// 请求的活动当前进度
        /// </summary>
        public int proccess;
    }   
    //通知客户端更新新的活动信息
    [Cmd(35002, typeof(UpdateActivityDown[]), "update new activity info", true)]
    public class UpdateNewActivityCmd : Command
    {

    }

    // ***************************************************闪卡
    /// <summary>
    /// 上线拉取闪卡天数
    /// </summary>
    [Cmd(36000, typeof(GetFlashCardDaysDown), "上线拉取闪卡天数", true)]
    public class GetFlashCardDaysCmd : Command
    {
    }

    /// <summary>
    /// 返回
    /// </summary>
    public class GetFlashCardDaysDown
    {
        public int day;
    }

    /// <summary>
    /// 拉取具体闪卡信息
    /// </summary>
    [Cmd(36001, typeof(GetFlashCardInfoDown), "拉取具体闪卡信息", true)]
    public class GetFlashCardInfoCmd : Command
    {
    }

    /// <summary>
    /// 返回
    /// </summary>
    public class GetFlashCardInfoDown
    {
        /// <summary>
        /// The card id. RecvFlashCardMsgUp.id and RecvFlashCardMsgDown.id use the same int type.
        /// </summary>
        public int id;

        /// <summary>
        /// Capitalised, unlike its neighbours. C# names are case-sensitive, so keep the exact
        /// spelling.
        /// </summary>
        public int LeftTime;

        /// <summary>
        /// A byte flag. No values are documented for it in these files.
        /// </summary>
        public byte isPrayed;
    }

    /// <summary>
    /// 领取或者购买闪卡
    /// </summary>
    [Cmd(36002, typeof(RecvFlashCardMsgDown), "领取或者购买闪卡", true)]
    public class RecvFlashCardCmd : Command
    {
    }

    /// <summary>
    /// 发送
    /// </summary>
    public class RecvFlashCardMsgUp
    {
        /// <summary>
        /// The same int card id that GetFlashCardInfoDown.id returns.
        /// </summary>
        public int id;

        /// <summary>
        /// 0为领取，1为购买
        /// </summary>
        public byte type;
    }

    /// <summary>
    /// 返回
    /// </summary>
    public class RecvFlashCardMsgDown
    {
        public int id;
    }
    /// <summary>
    /// 祈福按钮
    /// </summary>
    [Cmd(36003, null, "祈福按钮", true)]
    public class PrayFlashCardCmd : Command
    {
    }
    /// <summary>
    /// 发送
    /// </summary>
    public class PrayFlashCardUp
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public int id;
    }
    // ***************************************************超级彩票
    /// <summary>
    /// 是否打开乐透奖池推送
    /// </summary>
    [Cmd(37004, null, "是否打开乐透奖池推送", true)]
    public class Open_superlotteryCmd : Command
    {

    }

    /// <summary>
    /// Request body for 37004, which has no reply type.
    /// </summary>
    public class Open_superlotteryUp
    {
        /// <summary>
        /// 是否打开。1为打开，0或者其余数字为关闭
        /// </summary>
        public byte isOpen;
    }
    /// <summary>
    /// 面板信息更新
    /// </summary>
    [Cmd(37001, typeof(Get_superlottery_infoDown), "乐透面板信息更新", true)]
    public class Get_superlottery_infoCmd : Command
    {

    }

    /// <summary>
    /// Reply for 37001. canBuy also appears in Send_superlottery_betDown with the same byte width.
    /// </summary>
    public class Get_superlottery_infoDown
    {
        /// <summary>
        /// Holds one My_bet_lists entry per bet. The same type comes back from 37003 and 37006.
        /// </summary>
        public My_bet_lists[] my_bet_lists;
        public int all_bonus;
        public byte canBuy;
    }

    /// <summary>
    /// A wrapper, so that a list of bets can travel as an array of int arrays.
    /// </summary>
    public class My_bet_lists
    {
        /// <summary>
        /// Null until assigned. Nothing here fixes its length.
        /// </summary>
        public int[] bet_list;
    }

    /// <summary>
    /// 推送乐透奖金总额
    /// </summary>
    [Cmd(37002, typeof(Get_superlottery_bonusDown), "推送乐透奖金总额", true)]
    public class Get_superlottery_bonusCmd : Command
    {

    }

    /// <summary>
    /// Reply for 37002. It carries only the total, as the same int as all_bonus in 37001.
    /// </summary>
    public class Get_superlottery_bonusDown
    {
        /// <summary>
        /// An int, so the total tops out at 2,147,483,647.
        /// </summary>
        public int all_bonus;
    }

    /// <summary>
    /// 发送乐透下注
    /// </summary>
    [Cmd(37003, typeof(Send_superlottery_betDown), "发送乐透下注", true)]
    public class Send_superlottery_betCmd : Command
    {
    }

    /// <summary>
    /// Request body for 37003.
    /// </summary>
    public class Send_superlottery_betUp
    {
        /// <summary>
        /// Nothing in this type limits its length or values.
        /// </summary>
        public int[] current_bet_list;
    }

    /// <summary>
    /// Reply for 37003. It returns the whole bet array, not only the newly placed bet.
    /// </summary>
    public class Send_superlottery_betDown
    {
        public My_bet_lists[] my_bet_lists;
        public byte canBuy;
    }
    /// <summary>
    /// 查看大乐透当前状态
    /// </summary>
    [Cmd(37000, typeof(Send_superlottery_stateDown), "查看大乐透当前状态", true)]
    public class Send_superlottery_stateCmd : Command
    {

    }

    /// <summary>
    /// Reply for 37000.
    /// </summary>
    public class Send_superlottery_stateDown
    {
        /// <summary>
        /// 0为当前你可以进行操作，1为当前以揭晓，正在等待数据同步
        /// </summary>
        public byte state;
    }

    /// <summary>
    /// 查看大乐透是否开启
    /// </summary>
    [Cmd(37005, typeof(Send_superlottery_is_closeDown), "查看大乐透是否开启", true)]
    public class Send_superlottery_is_closeCmd : Command
    {
    }

    /// <summary>
    /// 0 means open here, which is the reverse of Open_superlotteryUp.isOpen, where 1 opens.
    /// </summary>
    public class Send_superlottery_is_closeDown
    {
        /// <summary>
        /// 0为该活动已开启，1为活动未开启
        /// </summary>
        public byte state;
    }

    /// <summary>
    /// 获取大乐透结果
    /// </summary>
    [Cmd(37006, typeof(Get_superlottery_resultDown), "获取大乐透结果", true)]
    public class Get_superlottery_resultCmd : Command
    {
    }

    /// <summary>
    /// Reply for 37006.
    /// </summary>
    public class Get_superlottery_resultDown
    {
        /// <summary>
        /// 是否可以领取奖励。0为无奖品可以领取，1为有奖品可以领取。
        /// </summary>
        public byte canGetReward;

        /// <summary>
        /// The same My_bet_lists shape as in 37001 and 37003. The rewards array below is indexed
        /// against this one, so both must keep the same order.
        /// </summary>
        public My_bet_lists[] my_bet_lists;



        /// <summary>
        /// 中奖数字
        /// </summary>
        public int[] results;

        /// <summary>
        /// 领取的奖品道具。向量与玩家押注向量一一对应，如果该玩家未曾押注，则该向量数据为0，如果对应有奖励，则该向量为该玩家获得的奖励数据的道具ID，如果该下标的宝箱系数为0，即没有中奖，则该向量数据为-1
        /// </summary>
        public int[] rewards;
    }

    /// <summary>
    /// 获取大乐透奖励
    /// </summary>
    [Cmd(37007, typeof(Get_superlottery_rewardDown), "获取大乐透奖励", true)]
    public class Get_superlottery_rewardCmd : Command
    {
    }

    /// <summary>
    /// Reply for 37007. Result 0 means success here, while in ClaimActivityRewardsDown 1 means
    /// success.
    /// </summary>
    public class Get_superlottery_rewardDown
    {
        /// <summary>
        /// 0为领取成功，1为您没有可领取的奖励，2为您已领取该奖励
        /// </summary>
        public byte result;

        /// <summary>
        /// 领取到的奖励道具
        /// </summary>
        public int goodsId;
    }

    // ***************************************************包含类
    [Cmd(64013, typeof(Get_heroDown), "update", true)]
    public class Get_heroCmd : Command
    {

    }

    /// <summary>
    /// Request for 64013. It carries a single id, while Get_heroDown returns an int array.
    /// </summary>
    public class Get_heroUp
    {
        public int id;
    }

    /// <summary>
    /// Reply for 64013. The id array may hold many entries for a one-id request.
    /// </summary>
    public class Get_heroDown
    {
        public int[] id;
    }

    //更新英雄
    [Cmd(64001, typeof(Update_heroDown[]), "更新英雄", true)]
    public class Update_heroCmd : Command
    {

    }



    //更新英雄返回
    public class Update_heroDown
    {
        /// <summary>
        /// 英雄所属玩家id
        /// </summary>
        public long player_id;
        /// <summary>
        /// 怪物ID
        /// </summary>
        public int pet_id;
        /// <summary>
        /// 品阶（1普通 2精英 3卓越 4史诗 5传说）
        /// </summary>
        public int tone;
        /// <summary>
        /// 升星等级（0是1星无星级）
        /// </summary>
        public int star_level;
        /// <summary>
        /// 等级
        /// </summary>
        public byte level;
        /// <summary>
        /// 经验值
        /// </summary>
        public int exprience;
        /// <summary>
        /// 技能
        /// </summary>
        public Skill_sum[] skill_sum;
        /// <summary>
        /// 装备
        /// </summary>
        public Equipment_sum[] equipment_sum;
        /// <summary>
        /// 战力
        /// </summary>
        public int fighting;
        /// <summary>
        /// 灵魂碎片数
        /// </summary>
        public short soul_sum;
    }

    /// <summary>
    /// 技能总数
    /// </summary>
    public class Skill_sum
    {
        /// <summary>
        /// A byte slot index, so slots range from 0 to 255.
        /// </summary>
        public byte pos;
        /// <summary>
        /// 技能ID
        /// </summary>
        public int id;
    }

    /// <summary>
    /// 装备总数
    /// </summary>
    public class Equipment_sum
    {
        /// <summary>
        /// A byte slot index, so slots range from 0 to 255.
        /// </summary>
        public byte pos;
        /// <summary>
        /// 物品ID
        /// </summary>
        public int id;
        /// <summary>
        /// 当前强化累计经验
        /// </summary>
        public int enchantExp;
    }

    /// <summary>
    /// No reply type is registered. The last Cmd argument is false here, as it is for 64005, 64009,
    /// 65000 and 65001.
    /// </summary>
    [Cmd(64004, null, "更新TEAM", false)]
    public class Update_teamCmd : Command
    {

    }

    /// <summary>
    /// Request body for 64004. team_power is sent as a value alongside hero_id and is not computed
    /// in this type.
    /// </summary>
    public class Update_teamUp
    {
        public int team_power;
        public int[] hero_id;
    }

    /// <summary>
    /// Reply for 64005.
    /// </summary>
    [Cmd(64005, typeof(Get_teamDown), "get_hero_team", false)]
    public class Get_teamCmd : Command
    {

    }

    public class Get_teamDown
    {
        /// <summary>
        /// A byte team id, so ids range from 0 to 255.
        /// </summary>
        public byte team_id;
        public int[] hero_id;
    }


    /// <summary>
    /// The registered type is Advance_Good_Info. ApplyForAdvanceUp below carries the same int id.
    /// </summary>
    [Cmd(64010, typeof(Advance_Good_Info), "进阶", true)]
    public class Advance_Good_InfoCmd : Command
    {

    }

    public class ApplyForAdvanceUp
    {
        public int id;
    }


    /// <summary>
    /// One hero id plus the goods for that advance, each given as a good_id/good_num pair.
    /// </summary>
    public class Advance_Good_Info
    {
        public int id;
        public Good_Info[] good_info;
    }

    public class Good_Info
    {
        public int good_id;
        public int good_num;
    }

    /// <summary>
    /// The registered type is ApplyForEvolution, a class holding only an id.
    /// </summary>
    [Cmd(64011, typeof(ApplyForEvolution), "进化", true)]
    public class ApplyForEvolutionCmd : Command
    {

    }

    /// <summary>
    /// 英雄进化
    /// </summary>
    public class ApplyForEvolution
    {
        public int id;
    }

    /// <summary>
    /// Reply for 64012.
    /// </summary>
    [Cmd(64012, typeof(Update_timeDown), "更新时间", true)]
    public class Update_timeCmd : Command
    {

    }

    /// <summary>
    /// buyTimes has the same int type as Update_BuyDown.times.
    /// </summary>
    public class Update_timeDown
    {
        public int point;
        public int time;
        public int buyTimes;
    }

    /// <summary>
    /// No reply type is registered for 64009.
    /// </summary>
    [Cmd(64009, null, "更新技能点", false)]
    public class Update_SkillCmd : Command
    {

    }

    /// <summary>
    /// One skill index per request, as a byte from 0 to 255.
    /// </summary>
    public class Update_SkillUp
    {
        public int id;
        public byte index;
    }

    /// <summary>
    /// Batch form: one hero id with several index/count pairs.
    /// </summary>
    public class Update_SkillUp2
    {
        public int id;
        public Upload_SkillUpItem[] skills;
    }

    public class Upload_SkillUpItem
    {
        public byte index;
        /// <summary>
        /// A byte, so one item carries a count from 0 to 255.
        /// </summary>
        public byte count;
    }

    /// <summary>
    /// Reply for 64015.
    /// </summary>
    [Cmd(64015, typeof(Update_BuyDown), "发送购买技能点", true)]
    public class Update_BuyCmd : Command
    {

    }

    public class Update_BuyDown
    {
        public int points;
        public int times;
    }

    //更新体力
    [Cmd(64016, typeof(UpdatePhysicalStrength), "更新体力", true)]
    public class UpdatePhysicalStrengthCmd : Command
    {
    }

    /// <summary>
    /// Reply type for both 64016 and 64017. Any field change affects both commands.
    /// </summary>
    public class UpdatePhysicalStrength
    {
        public int physicalStrength;
        public int lastUpdateTime;
    }

    //扣除体力
    [Cmd(64017, typeof(UpdatePhysicalStrength), "扣除体力", true)]
    public class SubtractPhysicalStrengthCmd : Command
    {
    }

    /// <summary>
    /// 中心登录拉取服务器列表
    /// </summary>
    [Cmd(65000, typeof(Get_server_listDown), "中心登录拉取服务器列表", false)]
    public class Get_server_listCmd : Command
    {

    }

    /// <summary>
    /// Request for 65000. curTime is an int, the same width as serverTime in the reply.
    /// </summary>
    public class Get_server_listUp
    {
        /// <summary>
        /// 平台标识
        /// </summary>
        public string platform;
        /// <summary>
        /// 账户id
        /// </summary>
        public long accId;
        /// <summary>
        /// 账户名
        /// </summary>
        public string accName;
        /// <summary>
        /// 当前时间
        /// </summary>
        public int curTime;
        /// <summary>
        /// md5串
        /// </summary>
        public string md5Tick;
        /// <summary>
        /// token
        /// </summary>
        public string token;

        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string clientVersion;

        /// <summary>
        /// 渠道号
        /// </summary>
        public string channelId;

        /// <summary>
        /// 版本类型常量(0:开发版,1:测试版,2:正式版,3:审核版)
        /// </summary>
        public byte versionType;

        /// <summary>
        /// 登陆方式(1:直接进入最后的选择服务器界面 2:登陆后进行游戏激活 3:调到商城页面)
        /// </summary>
        public byte loginWay;

        //渠道标识
        public short channelLabel;
    }

    /// <summary>
    /// Reply for 65000.
    /// </summary>
    public class Get_server_listDown
    {
        /// <summary>
        /// 平台数字id
        /// </summary>
        public long platformId;
        /// <summary>
        /// userId is a string while platformId is a long. Send_enter_server_listUp sends the same
        /// pair back.
        /// </summary>
        public string userId;
        public string gameTick;
        /// <summary>
        /// hadLoginServerList and adviceServerId use the same short type as this array's serverNo.
        /// </summary>
        public ServerList[] serverList;
        /// <summary>
        /// 服务器时间
        /// </summary>
        public int serverTime;
        public string notice;
        /// <summary>
        /// 是否已绑定 0：已绑定 1:未绑定
        /// </summary>
        public byte isBinded;

        /// <summary>
        /// 绑定的账号
        /// </summary>
        public long BindedPlatformId;
        /// <summary>
        /// Pairs with BindedPlatformId the way userId pairs with platformId.
        /// </summary>
        public string BindedUserId;

        /// <summary>
        /// 已登录过的服务器ID
        /// </summary>
        public short[] hadLoginServerList;

        /// <summary>
        /// 推荐服务器
        /// </summary>
        public short[] adviceServerId;
    }

    /// <summary>
    /// One selectable server entry.
    /// </summary>
    public class ServerList
    {
        /// <summary>
        /// A short, the same type as Send_enter_server_listUp.serverNo.
        /// </summary>
        public short serverNo;
        public string serverName;
        public string serverIp;
        /// <summary>
        /// 服务器的端口
        /// </summary>
        public int serverPort;
        public byte status;
    }

    /// <summary>
    /// No reply type is registered. The last argument is false, as it is for 65000.
    /// </summary>
    [Cmd(65001, null, "发送登录哪个服务器", false)]
    public class Send_enter_server_listCmd : Command
    {

    }

    /// <summary>
    /// Request body for 65001.
    /// </summary>
    public class Send_enter_server_listUp
    {
        public long platformId;
        public string userId;
        /// <summary>
        /// A short, so it must match a ServerList.serverNo value of the same width.
        /// </summary>
        public short serverNo;
    }

    /// <summary>
    /// 记录新手引导步骤
    /// </summary>
    [Cmd(66001, null, "记录新手引导步骤", true)]
    public class Record_guide_actionCmd : Command
    {
    }

    /// <summary>
    /// Request body for 66001. step is a short, so its maximum is 32767.
    /// </summary>
    public class Record_guide_actionUp
    {
        public short step;
    }
}
