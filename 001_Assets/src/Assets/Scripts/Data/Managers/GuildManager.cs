/*
 * Holds the client-side guild state as a single shared instance and keeps it in step with server
 * messages. Init registers one handler per protocol id. Each handler checks the error code, stores
 * the payload in the private fields (guild data, own info, chairman, manager list and member rows)
 * and then dispatches a string event, so views can re-read the data through the public getters.
 * Clear removes the same listeners and resets the apply counters and the guild flag. The class
 * also offers guild-fight helpers: counting usable teams, picking the first usable team, and
 * turning usable and total team counts into a resource multiplier from a fixed table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using PureMVC.Patterns;

using Basic.Managers;
using Basic.Net.Protocol;

using NetProtocol;
using Basic;

/// <summary>
/// Implements IManager; callers reach the one shared object through instance.
/// </summary>
public class GuildManager : IManager {
    /// <summary>
    /// The constructor uses this value and the three values below it as the outer keys of the
    /// resource table, so the table covers totals of 1 to 4 teams.
    /// </summary>
    private static class Config { public const int GUILD_FIGHT_TEAM_NUM = 4; } // 公会战的队伍数 (the namespace Config holds no constants)
    public enum GuildMemberInfoType : byte {
		GUILD_APPLIER = 1,
		GUILD_MEMBER = 2
	}

    /// <summary>
	/// 公会成员职位，1：会长，2：副会长，3：成员
	/// </summary>
	public enum GuildMemberOffice : byte {
		GUILD_OWNER = 1,
		GUILD_MANAGER = 2,
		GUILD_COMMON_MEMBER = 3
	}
	
    public enum GuildAgreeMode : byte {
        GUILD_AGREE_MODE_AUTO = 1, //自动接受
        GUILD_AGREE_MODE_MANUAL = 2 //手动接受
    }

    public enum GuildFightPromotingType : byte {
        GUILD_FIGHT_PROMOTING_TYPE_HEALTH = 1,
        GUILD_FIGHT_PROMOTING_TYPE_POWER = 2,
        GUILD_FIGHT_PROMOTING_TYPE_COMMON = 3
    }

    public enum GuildFightType : byte {
        GUILD_FIGHT_TYPE_NOT_STARTED = 1,   //未开始
        GUILD_FIGHT_TYPE_NO_OPP = 2,        //未匹配
        GUILD_TYPE_HAVE_OPP = 3,            //已匹配
        GUILD_TYPE_END = 4,                 //战争结束
        GUILD_TYPE_TODAY_CREATE = 5,        //今日创建公会
    }

    public enum GuildFightMatchReason : byte {
        GUILD_FIGHT_MATCH_REASON_ADD = 1,
        GUILD_FIGHT_MATCH_REASON_RECOVER = 2,
        GUILD_FIGHT_MATCH_REASON_UNLOCK = 3,
        GUILD_FIGHT_MATCH_REASON_TIMEOUT = 4,
        GUILD_FIGHT_MATCH_REASON_FIGHT_OVER = 5
    }

    public enum GuildFightEnemyStatus : byte {
        GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT = 0,
        GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER = 1,
        GUILD_ENEMY_MEMBER_STATUS_IN_IDLE = 2
    }
	
    public const int BUFF_EFFECT_UNIT = 15;
    public const int MIN_GUILD_MEMBERS_FOR_GUILD_FIGHT = 2;
    public const int GUILD_FIGHT_PAGE_SIZE = 4;
    public const int GUILD_NAME_MIN_LEN = 4;
    public const int GUILD_NAME_MAX_LEN = 6;
    public const int GUILD_FIGHT_ATTACK_CD = 3600; //秒
    public const int MAX_MANAGER_NUM = 2;               //最大管理数目
    public const int GUILD_MEMBER_MAX_NUM = 25;         //公会成员上限
    public const int MAX_GUILD_FIGHT_NUM = 2;

    public const int MIN_LEVEL_FOR_CREATING_GUILD = 13;

    /// <summary>
    /// Event names passed to EventManager by the handlers below; listeners must subscribe with the
    /// same strings.
    /// </summary>
    public const string GUILD_UPDATE_ONESELF_INFO = "GUILD_UPDATE_ONESELF_INFO";
    public const string GUILD_RANK = "GUILD_RANK";
    public const string GUILD_ACTIVITY_RANK = "GUILD_ACTIVITY_RANK";
    public const string QUIT_GUILD_SUCCESS = "QUIT_GUILD_SUCCESS";
    public const string GUILD_UPDATE_POWER = "GUILD_UPDATE_POWER";
    public const string GUILD_BE_REMOVED = "GUILD_BE_REMOVED";

	public const string GUILD_UPDATE_MEMBERS = "GUILD_UPDATE_MEMBERS";                  //公会成员更新
	public const string GUILD_APPLIED_MEMEBER_DATA = "GUILD_APPLIED_MEMEBER_DATA";      //请求的公会请求列表
	public const string GUILD_DATA = "GUILD_DATA";                                      //公会数据
    public const string GUILD_APPLIER_NUM_UPDATED = "GUILD_APPLIER_NUM_UPDATED";           //公会申请数据
    public const string GUILD_GET_APPLY_MODE_DOWN = "GUILD_GET_APPLY_MODE_DOWN";       //公会申请模式

    public int SnatchResCount;
    public int GuildSnatchResCount;
    
    private int _guildRankMaxRobbedRes;
    private int _playerRankMaxRobbedRes;

	public int playerRankMaxRobbedRes {
		get {
			return _playerRankMaxRobbedRes; 
		} set {
			_playerRankMaxRobbedRes = value;
		}
	}
	
	public int appliersNum {
		get {
			return _appliersNum; 
		} set {
			_appliersNum = value;
		}
	}

    public int guildRankMaxRobbedRes {
        get {
            return _guildRankMaxRobbedRes;
        } set {
            _guildRankMaxRobbedRes = value;
        }
    }

    private int _appliersNum;
    /// <summary>
    /// Set together with appliersNum from the appliers-number message, and reset to 0 by Clear.
    /// </summary>
    private byte _applyStep;
	public byte applyStep {
		get {
			return _applyStep; 
		} set {
			_applyStep = value;
		}
	}
    
    private bool _isHaveGuild;
    public bool isHaveGuild {
        get {
            return _isHaveGuild;
        } private set {
            _isHaveGuild = value;
        }
    }

    /// <summary>
    /// Stays null until a guild-info reply succeeds, and becomes null again after quitting or being
    /// removed; GuildData exposes it.
    /// </summary>
    private Get_guildDown guildData;
	private Get_guild_memberDown chairmanData;

    /// <summary>
    /// Each row is an object array in a fixed column order: office, player id (long), name, level,
    /// power (int), icon, vip. MemberInfo and GetAttackPowerByID cast indexes 1 and 4, so any row
    /// built elsewhere must keep this order and these types.
    /// </summary>
    private List<object[]> memberData;

    /// <summary>
    /// Holds the members whose office is 2; it is cleared and refilled on every member-list
    /// message.
    /// </summary>
    private List<Get_guild_memberDown> _guildManagersData;
    public List<Get_guild_memberDown> guildManagersData {
        get {
            return _guildManagersData;
        } private set {
            _guildManagersData = value;
        }
    }
    
	private Guild_oneself_infoDown _oneselfData;
    private ShopCommodityTpl shopCommodityTpl;
    /// <summary>
    /// The outer key is the number of teams that have heroes, the inner key is how many of them can
    /// still fight, and the value is the resource multiplier.
    /// </summary>
    private Dictionary<int, Dictionary<int, float>> _guildResDic;

    public Dictionary<int, Dictionary<int, float>> guildResDic {
        get {
            return _guildResDic;
        }
    }
    /// <summary>
    /// Runs once for the static instance and fills the resource table. For example, 3 formed teams
    /// with 2 still usable gives 0.75, and 1 of 1 gives 1.
    /// </summary>
    public GuildManager() {
        memberData = new List<object[]>();
        _guildManagersData = new List<Get_guild_memberDown>();
        
        //公会积分相关
        Dictionary<int, Dictionary <int, float>> _guildResTempDic = new Dictionary<int, Dictionary<int, float>>();
        _guildResTempDic.Add(Config.GUILD_FIGHT_TEAM_NUM, new Dictionary<int, float>() {{4, 1f},{3, .8f},{2, .6f},{1, 0.4f}});
        _guildResTempDic.Add(Config.GUILD_FIGHT_TEAM_NUM - 1, new Dictionary<int, float>() {{3, 1f}, {2, 0.75f}, {1, 0.5f}});
        _guildResTempDic.Add(Config.GUILD_FIGHT_TEAM_NUM - 2, new Dictionary<int, float>() {{2, 1f}, {1, 0.65f}});
        _guildResTempDic.Add(Config.GUILD_FIGHT_TEAM_NUM - 3, new Dictionary<int, float>() {{1, 1f}});
        _guildResDic = _guildResTempDic;
    }
    
    /// <summary>
    /// Created when the class is first used, so the constructor has already run before any call to
    /// Init.
    /// </summary>
    private static GuildManager _instance = new GuildManager();
    public static GuildManager instance { get { return _instance; } }

    /// <summary>
    /// Replaces the member and manager lists with new empty ones, which drops any earlier rows.
    /// Clear must later remove each id and handler pair added here.
    /// </summary>
    public void Init() {
        //公会相关
        memberData = new List<object[]>();
        _guildManagersData = new List<Get_guild_memberDown>();
		
		ProtocolManager.AddListener(30010, _OnGetGuildInfo);
		ProtocolManager.AddListener(30013, _OnGuildMembers);
		ProtocolManager.AddListener(30000, _OnGuildOneselfInfo);
        ProtocolManager.AddListener<PtAction<Trans_guild_ownerDown>>(30008, _OnTransOwnerComplete);
        ProtocolManager.AddListener(30007, _OnQuitGuild);
		ProtocolManager.AddListener<PtAction<GuildUpdatePowreDown>>(30037, _OnGuildPowerUpdated);
		ProtocolManager.AddListener<PtAction<GuildBeRemovedDown>>(30038, _OnBeRemoved);
		ProtocolManager.AddListener<PtAction<Update_player_guildDown>>(30011, _OnUpdatePlayerGuild);
		ProtocolManager.AddListener<PtAction<GuildGetAppliersNumDown>>(30040, _OnGetAppliersNum);
		ProtocolManager.AddListener<PtAction<GetGuildApplyModeDown>>(30044, _OnGetGuildApplyMode);
    }

    /// <summary>
    /// Unregisters the same id and handler pairs that Init added and resets the applier count, step
    /// and guild flag. Guild data, own info and member rows are left as they are.
    /// </summary>
    public void Clear() {
		ProtocolManager.RemoveListener(30010, _OnGetGuildInfo);
		ProtocolManager.RemoveListener(30013, _OnGuildMembers);
		ProtocolManager.RemoveListener(30000, _OnGuildOneselfInfo);
		ProtocolManager.RemoveListener<PtAction<Trans_guild_ownerDown>>(30008, _OnTransOwnerComplete);
		ProtocolManager.RemoveListener(30007, _OnQuitGuild);
		ProtocolManager.RemoveListener<PtAction<GuildUpdatePowreDown>>(30037, _OnGuildPowerUpdated);
		ProtocolManager.RemoveListener<PtAction<GuildBeRemovedDown>>(30038, _OnBeRemoved);
		ProtocolManager.RemoveListener<PtAction<Update_player_guildDown>>(30011, _OnUpdatePlayerGuild);
		ProtocolManager.RemoveListener<PtAction<GuildGetAppliersNumDown>>(30040, _OnGetAppliersNum);
		ProtocolManager.RemoveListener<PtAction<GetGuildApplyModeDown>>(30044, _OnGetGuildApplyMode);
        _appliersNum = 0;
        _applyStep = 0;
        _isHaveGuild = false;
    }
    
    /// <summary>
    /// A team is usable if at least one hero has nonzero hp. A team with no heroes never enters the
    /// loop, so it is never usable.
    /// </summary>
    public bool IsTeamAvailable(PlayerTeams team) {
        foreach (PlayerHero hero in team.heros) {
            if (hero.hp != 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Key is the number of usable teams and Value the number of teams with at least one hero. An
    /// empty team can't be usable, so Key never exceeds Value. Example: heroes in teams 1 to 3,
    /// with every hero in team 2 at 0 hp, gives (2, 3).
    /// </summary>
    public KeyValuePair<int, int> CalculateAvailableTeamNum(PlayerTeams[] teams) {
        int totalTeam = 0, availTeam = 0;
        foreach (PlayerTeams team in teams) {
            if (IsTeamAvailable(team)) {
                availTeam++;
            }
            if (team.heros.Length > 0) {
                totalTeam++;
            }
        }
        return new KeyValuePair<int, int>(availTeam, totalTeam);
    }
    
    /// <summary>
    /// Sorts the caller's array in place by ascending teamId, so the array stays reordered after
    /// the call. Returns the usable team with the lowest id, or null if none is usable.
    /// </summary>
    public PlayerTeams GetFirstAvailableTeam(PlayerTeams[] teams) {
        Array.Sort(teams, (PlayerTeams a, PlayerTeams b) => {
            return a.teamId.CompareTo(b.teamId);
        });

        foreach (PlayerTeams team in teams) {
            if (IsTeamAvailable(team)) {
                return team;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up the multiplier by total teams and then by usable teams. Returns 0 when nothing is
    /// usable or no team has heroes. The table only holds totals 1 to 4, with usable counts from 1
    /// up to the total.
    /// </summary>
    public float CalculateResourceRate(EnemyPlayerInfo info) {
        KeyValuePair<int, int> availTeams = CalculateAvailableTeamNum(info.teams);
        if (availTeams.Key <= 0 || availTeams.Value <= 0) {
            return 0f;
        }

        Dictionary<int, float> res = guildResDic[availTeams.Value];
        return res[availTeams.Key];
    }

    /// <summary>
    /// Keeps the highest single power among the enemy players instead of adding them up; with no
    /// enemies the result is 0.
    /// </summary>
    public int CalculateTotalPower(promoteEnemyPlayerInfo infos) {
        int totalPower = 0;
        foreach(EnemyPlayerInfo info in infos.enemyPlayerInfo)  {
            totalPower = Mathf.Max(totalPower, info.power);
        }
        return totalPower;
    }
    

    #region 公会申请信息
    /// <summary>
    /// Writes the auto or manual mode into the current guild data, so guild data must have been
    /// received first. Only successful replies raise the event.
    /// </summary>
    private void _OnGetGuildApplyMode(int errCode, GetGuildApplyModeDown down) {
        if (errCode == 0) {
            GuildData.agreeMode = down.autoAgree;
            EventManager.Dispatch(instance, GUILD_GET_APPLY_MODE_DOWN);
        }
    }
    
    /// <summary>
    /// Only successful replies update the count and step and notify listeners.
    /// </summary>
    private void _OnGetAppliersNum(int errCode, GuildGetAppliersNumDown down) {
        if (errCode == 0) {
            appliersNum = down.num;
            applyStep = down.step;
            EventManager.instance.DispatchEvent(instance, GUILD_APPLIER_NUM_UPDATED);
        }
    }
    #endregion
    
    #region 公会数据变更事件
    /// <summary>
    /// Copies guild id, office and points into the existing own-info object without raising an
    /// event, so own info must already be loaded.
    /// </summary>
    private void _OnUpdatePlayerGuild(int errCode, Update_player_guildDown down) {
        if (errCode == 0) {
            _oneselfData.guildId = down.guild_id;
            _oneselfData.office = down.office;
            _oneselfData.point = down.point;
            _oneselfData.robPoint = down.rob_point;
        }
    }
    
    /// <summary>
    /// Drops all guild state whatever the error code is, then tells listeners the player is no
    /// longer in a guild.
    /// </summary>
    private void _OnBeRemoved(int errCode, GuildBeRemovedDown data) {
        _oneselfData = null;
        isHaveGuild = false;
        chairmanData = null; 
        guildData = null;
        MemberData.Clear();
        EventManager.instance.DispatchEvent(instance, GUILD_BE_REMOVED);
    }
    
    private void _OnGuildPowerUpdated(int errCode, GuildUpdatePowreDown down) {
        Log.Debug("Update guild power===========");
        if (errCode == 0) {
            guildData.power = down.power;
            EventManager.instance.DispatchEvent(instance, GUILD_UPDATE_POWER);
        }
    }
    
    #region 转移会长
    /// <summary>
    /// Builds the new chairman record from the reply, then replaces that player's member row with a
    /// freshly built one in the same column order. If the new owner is the local player, their own
    /// office is updated too. The members event then lets views redraw.
    /// </summary>
    private void _OnTransOwnerComplete(int error, Trans_guild_ownerDown down) {
        if (error == 0) {
            chairmanData = new Get_guild_memberDown() {
                office = down.office,
                player_id = down.playrId,
                player_lv = down.level, player_name = down.name, player_power = down.power, player_icon = down.icon, player_vip = down.vipLevel
            };
            for (int i = 0; i < memberData.Count; i++) {
                // Row index 1 holds the player id as a boxed long, hence the cast before
                // comparing.
                if ((long)memberData[i][1] == chairmanData.player_id) {
                    Log.Debug("更新会长信息");
                    object[] updateData = new object[] {chairmanData.office, chairmanData.player_id, chairmanData.player_name, chairmanData.player_lv, chairmanData.player_power, chairmanData.player_icon, chairmanData.player_vip};
                    memberData[i] = updateData;
                }
            }

            if (down.playrId == PlayerManager.me.playerId) {
                oneselfData.office = down.office;
            }

            EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_MEMBERS);
        }
    }
    #endregion
    
    #region 成员管理
	//获取公会信息
	private void _OnGetGuildInfo(params object[] args) {
		// Handlers registered without a type parameter receive args[0] as the int error code and
		// args[1] as the payload.
		Log.Debug("_OnGetGuildInfo" + (int)args[0]);
		if ((int)args[0] == 0) {
			guildData = args[1] as Get_guildDown;
			EventManager.instance.DispatchEvent(_instance, GUILD_DATA);
		}
	}

    /// <summary>
    /// Inverted comparison: it returns -1 when a is larger, so sorts that use it put larger values
    /// first. Example: (30, 20) gives -1, so level 30 sorts before level 20.
    /// </summary>
    private int _CompareTo(int a, int b) {
        if (a == b) {
            return 0;
        } else if (a > b) {
            return -1;
        } else {
            return 1;
        }
    }

    /// <summary>
    /// Orders by level and, for equal levels, by power, both descending.
    /// </summary>
    private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b) {
        int levelCmp = _CompareTo(a.player_lv, b.player_lv);
        if (levelCmp == 0) {
            return _CompareTo(a.player_power, b.player_power);
        } else {
            return levelCmp;
        }
    }
	
	//更新公会成员信息
	private void _OnGuildMembers(params object[] args) {
		// On success, rebuilds the member rows, managers and chairman from the full list the
		// server sends.
		if ((int)args[0] == 0) {
            guildManagersData.Clear();
		
			Get_guild_memberDown[] data = args[1] as Get_guild_memberDown[];
			// Sorted by level only, highest first. Array.Sort is unstable, so members of equal
			// level end up in no fixed order.
			Array.Sort(data, (Get_guild_memberDown a, Get_guild_memberDown b) => {
                return _CompareTo(a.player_lv, b.player_lv);
			});
			memberData.Clear();
			for (int i = 0; i < data.Length; i++) {
				object[] _data = new object[] {data[i].office, data[i].player_id, data[i].player_name, data[i].player_lv, data[i].player_power, data[i].player_icon, data[i].player_vip};
                // Office values follow GuildMemberOffice. chairmanData keeps its previous value if
                // no row has office 1.
                if (data[i].office == 1) {
					chairmanData = data[i];
				}
                if (data[i].office == 2) {
                    guildManagersData.Add(data[i]);
                }
                // Keeps the local player's office in step with the list, which needs own info to
                // be loaded already.
                if (data[i].player_id == PlayerManager.me.playerId) {
                    oneselfData.office = data[i].office;
                }
				memberData.Add(_data);
			}
			
			EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_MEMBERS);
		} else {
			Log.Debug("获取公会成员" + args[0]);
		}
	}

    //退出公会
    private void _OnQuitGuild(params object[] args) {
        // On success, clears all guild state the same way removal does.
        if ((int)args[0] == 0) {
            _oneselfData = null;
            isHaveGuild = false;
            chairmanData = null; 
            guildData = null;
            MemberData.Clear();
        }
        // Dispatched with the error code even when the quit fails, so listeners must check the
        // code before treating it as a quit.
        EventManager.instance.DispatchEvent(instance, QUIT_GUILD_SUCCESS, (int)args[0]);
    }

    //当前角色公会信息
    private void _OnGuildOneselfInfo(params object[] args) {
        // A guild id of 0 means the player is in no guild.
        if ((int)args[0] == 0) {
            _oneselfData = args[1] as Guild_oneself_infoDown;
            if (_oneselfData.guildId != 0) {
                isHaveGuild = true;
            } else {
                isHaveGuild = false;
            }
        }
        
        // Also raised for failed replies, in which case own info is left unchanged.
        EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_ONESELF_INFO);
    }
	#endregion

    public Guild_oneself_infoDown oneselfData{ 
        get { 
            return _oneselfData; 
        } 
    }
    public bool IsHaveGuild {
        get {
            return isHaveGuild;
        }
    }

    public Get_guildDown GuildData {
        get {
            return guildData;
        }
    }

    public List<object[]> MemberData {
        get {
            return memberData;
        }
    }

    public Get_guild_memberDown ChairmanData {
        get {
            return chairmanData;
        }
    }

    /// <summary>
    /// False while no chairman is known.
    /// </summary>
    public bool IsChairman {
        get {
            return chairmanData != null && (chairmanData.player_id == PlayerManager.me.playerId);
        }
    }

    /// <summary>
    /// Returns the first row whose id column matches, or null if there is none.
    /// </summary>
    public object[] MemberInfo(long playerId) {
        return memberData.Find((object[] data) => {
            return (long)data[1] == playerId;
         });
    }

    /// <summary>
    /// Linear scan over the shop templates; returns null if no commodity has that id.
    /// </summary>
    public ShopCommodity GetCommodityById(long commodityId) {
        foreach (ShopCommodity commodity in TPLManager.instance.shopCommodityTplItems) {
            if (commodity.commodity_id == commodityId) {
                return commodity;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Returns the power column of the member's row, or -1 if the player isn't in the list.
    /// </summary>
    public int GetAttackPowerByID(long playerId) {
        int attackPower = -1;
        object[] data = memberData.Find((object[] data1) => {
            return (long)data1[1] == playerId;
        });
        if (data != null) {
            attackPower = (int)data[4];
        }
        return attackPower;
    }
    #endregion
}
