/*
 * Holds the current player's data object and a few login flags, and keeps them in step with server
 * pushes. The full player-info push replaces the object and playerId. The long-value push changes
 * one field of it by name through reflection, and is ignored until a full push has arrived. Module
 * switches and the super lottery state arrive as separate pushes, each raising its own event.
 * Level rows and function-open levels are looked up in TPLManager tables on each call, not cached.
 */
using System;
using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The player: his data from the server (13001, updated by 13018), his level table and the levels that open functions.
public class PlayerManager : IManager
{
    public const string UPDATE_PLAYER = "UPDATE_PLAYER";
    public const string SHOW_HIDE_MODULE = "SHOW_HIDE_MODULE";
    public const string UPDATE_SUPER_LOTTERY_RED_POINT = "UPDATE_SUPER_LOTTERY_RED_POINT";

    private static PlayerManager _instance = new PlayerManager();
    public static PlayerManager instance { get { return _instance; } }

    // 玩家本人
    public static PlayerData me { get { return _instance._player; } }

    private PlayerData _player;

    /// <summary>
    /// Set first by BeginEnterGame from the chosen id, then overwritten by the playerId in the info
    /// push.
    /// </summary>
    public long playerId;
    public bool isEnter;        //角色已进入游戏
    public bool isRegister;     //本次登录新建了角色
    /// <summary>
    /// Kept non-null here, because a null array in a HIDE_MODULE push becomes empty; each push
    /// replaces it whole.
    /// </summary>
    public byte[] updateModuleArray = new byte[0];  //各功能是否开启 (1 开启): 0 闪卡, 1 内部公告 ...

    public PlayerData player
    {
        get { return _player; }
    }

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<PlayerData>>(PackageType.GET_PLAYER_INFO, _OnGetPlayerInfo);
        ProtocolManager.AddListener<PtAction<UpdatePlayerDate_L>>(PackageType.UPDATE_PLAYER_INFO_LONG, _OnUpdatePlayerLong);
        ProtocolManager.AddListener<PtAction<HideModuleDown>>(PackageType.HIDE_MODULE, _OnHideModule);
        ProtocolManager.AddListener<PtAction<Send_superlottery_is_closeDown>>(PackageType.GET_SUPERLOTTERY_IS_CLOSE, _OnSuperLotteryState);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<PlayerData>>(PackageType.GET_PLAYER_INFO, _OnGetPlayerInfo);
        ProtocolManager.RemoveListener<PtAction<UpdatePlayerDate_L>>(PackageType.UPDATE_PLAYER_INFO_LONG, _OnUpdatePlayerLong);
        ProtocolManager.RemoveListener<PtAction<HideModuleDown>>(PackageType.HIDE_MODULE, _OnHideModule);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_is_closeDown>>(PackageType.GET_SUPERLOTTERY_IS_CLOSE, _OnSuperLotteryState);
        _player = null;
        isEnter = false;
    }

    /// <summary>
    /// Marks entry as started but not finished; EndEnterGame must follow to set isEnter.
    /// </summary>
    public void BeginEnterGame(long id)
    {
        playerId = id;
        isEnter = false;
    }

    public void EndEnterGame()
    {
        isEnter = true;
    }

    // 玩家当前等级的一行
    public PlayerLevelUpTplItem GetPlayerLevelUpData()
    {
        // Needs the player data, since _player is null until GET_PLAYER_INFO arrives.
        return GetPlayerLevelUpData(_player.playerLevel);
    }

    public PlayerLevelUpTplItem GetPlayerLevelUpData(int level)
    {
        // Returns null when no row has that level.
        return Array.Find(TPLManager.instance.playerLevelUpTplItems, it => it.level == level);
    }

    #region 功能开放等级
    /// <summary>
    /// Each property looks up its name in the open-limit table on every read, so the string must
    /// match the row's name exactly.
    /// </summary>
    public int showGuildLevel { get { return _OpenLevel("showGuildLevel"); } }
    public int showPvPLevel { get { return _OpenLevel("showPvPLevel"); } }
    public int showActivityBattleLevel { get { return _OpenLevel("showActivityBattleLevel"); } }
    public int worldChatLevel { get { return _OpenLevel("worldChatLevel"); } }
    public int showGuildExpeditionLevel { get { return _OpenLevel("showGuildExpeditionLevel"); } }
    public int showShopLevel { get { return _OpenLevel("showShopLevel"); } }
    public int showExpeditionLevel { get { return _OpenLevel("showExpeditionLevel"); } }
    public int showEnchantingLevel { get { return _OpenLevel("showEnchantingLevel"); } }
    public int showHideShopVipLevel { get { return _OpenLevel("showHideShopVipLevel"); } }
    public int showBlackShopVipLevel { get { return _OpenLevel("showBlackShopVipLevel"); } }

    // 表里没有的功能不限制
    private int _OpenLevel(string name)
    {
        OpenLimitTplItem item = Array.Find(TPLManager.instance.openLimitTplItems ?? new OpenLimitTplItem[0], it => it.name == name);
        // A missing row gives 0, meaning open from any level; e.g. a name absent from the table
        // returns 0.
        return item == null ? 0 : item.level;
    }
    #endregion

    private void _OnGetPlayerInfo(int errCode, PlayerData down)
    {
        if (errCode == 0 && down != null)
        {
            _player = down;
            playerId = down.playerId;
            EventManager.Dispatch(this, UPDATE_PLAYER);
        }
    }

    private void _OnUpdatePlayerLong(int errCode, UpdatePlayerDate_L down)
    {
        if (errCode != 0 || down == null || _player == null)
        {
            return;
        }
        // down.name must equal a public field name of PlayerData, because GetField finds fields
        // only. A null name becomes empty and finds no field.
        FieldInfo field = typeof(PlayerData).GetField(down.name ?? "");
        if (field == null)
        {
            Log.Error("PlayerManager: PlayerData has no " + down.name);
            return;
        }
        // Convert.ChangeType turns the pushed value into the field's type. It throws when the
        // value can't convert, e.g. a number too large for an int field.
        field.SetValue(_player, Convert.ChangeType(down.value, field.FieldType));
        EventManager.Dispatch(this, UPDATE_PLAYER);
    }

    private void _OnHideModule(int errCode, HideModuleDown down)
    {
        if (errCode == 0 && down != null)
        {
            updateModuleArray = down.updateModuleArray ?? new byte[0];
            EventManager.Dispatch(this, SHOW_HIDE_MODULE);
        }
    }

    // 大乐透开没开的状态到了, 城镇的按钮跟着变
    private void _OnSuperLotteryState(int errCode, Send_superlottery_is_closeDown down)
    {
        // The body is not read or stored here, so this only announces that the state arrived.
        if (errCode == 0)
        {
            EventManager.Dispatch(this, UPDATE_SUPER_LOTTERY_RED_POINT);
        }
    }
}
