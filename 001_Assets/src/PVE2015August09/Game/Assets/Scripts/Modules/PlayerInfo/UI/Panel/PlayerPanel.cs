/*
 * Drives the player information panel, where each button click sends a notification, calls
 * PlayerProxy, or starts the guild flow. UpdatePlayerPanel copies the current player and guild
 * data from the managers into the labels. All controls come from a Layout_PlayerPanel component
 * that is looked up once and cached. _Init wires eight click handlers and a listener for protocol
 * 30007, and _Dispose removes exactly those, so any new handler needs adding to both.
 */
using System;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using Global;
using PureMVC.Patterns;


/// <summary>
/// 玩家信息Panel
/// </summary>
public class PlayerPanel : Panel
{
    Layout_PlayerPanel _mLayout;    

    PlayerProxy _proxy;

   /// <summary>
   /// Looks up the component on the first read and caches it, and every control property below
   /// forwards through here.
   /// </summary>
   Layout_PlayerPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_PlayerPanel>();
            }
            return _mLayout;
        }
    }

    public UISprite playerIcon { get { return _layout.playerIcon; } }

    public UISprite playerIconFrame { get { return _layout.playerIconFrame; } }

    public UILabel txtPlayerName { get { return _layout.txtPlayerName; } }

    public UILabel txtPlayerLevel { get { return _layout.txtPlayerLevel; } }

    public UILabel txtPlayerExp { get { return _layout.txtPlayerExp; } }

    public UILabel txtHeroLevelLimit { get { return _layout.txtHeroLevelLimit; } }

    public UILabel txtPlayerId { get { return _layout.txtPlayerId; } }

    public UILabel txtPlayerGuild { get { return _layout.txtPlayerGuild; } }

    public UILabel txtPlayerGuildID { get { return _layout.txtPlayerGuildID; } }

    public UILabel txtGuild { get { return _layout.txtGuild; } }

    public UIButton btnClose { get { return _layout.btnClose; } }

    public UIButton btnMotifyName { get { return _layout.btnMotifyName; } }

    public UIButton btnMotifyPlayerIcon { get { return _layout.btnMotifyPlayerIcon; } }

    public UIButton btnMotifyPlayerIconFrame { get { return _layout.btnMotifyPlayerIconFrame; } }

    public UIButton btnExit { get { return _layout.btnExit; } }

    public UIButton btnExitGuild { get { return _layout.btnExitGuild; } }

    public UIButton btnBlindEmail { get { return _layout.btnBlindEmail; } }

    public UIButton btnSystemSeting { get { return _layout.btnSystemSeting; } }

    public UnityEngine.GameObject objGuild { get { return _layout.objGuild; } }

    public UIAtlas uiAtlas { get { return _layout.uiAtlas; } }
    
    protected override void _Init()
    {
        objGuild.SetActive(true);        
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnClose;
        Pool.GetComponent<UIEventListener>(btnMotifyName).onClick += _OnBtnMotifyName;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon).onClick += _OnBtnMotifyPlayerIcon;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIconFrame).onClick += _OnBtnMotifyPlayerIconFrame;
        Pool.GetComponent<UIEventListener>(btnExit).onClick += _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(btnExitGuild).onClick += _OnClickExitGuide;
        Pool.GetComponent<UIEventListener>(btnBlindEmail).onClick += _OnClickBlindEmail;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick += _OnClickSystemSeting;

        // Protocol 30007 is the guild quit request sent from the confirmation alert below, and
        // this listener handles its reply.
        ProtocolManager.AddListener(30007, _OnQuitGuild);

        // _proxy is set only here, so the icon frame handler relies on _Init having run.
        _proxy = Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
    }
    //换色块
    void _OnBtnMotifyPlayerIconFrame(UnityEngine.GameObject go) 
    {
        _proxy.SendGetPlayerIconFrameUp();
    }

    void _OnClickSystemSeting(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SetupNotes.SHOW_SYSTEM_SETING);        
    }
    private void _OnQuitGuild(params object[] args)
    {
        // The first argument is the error code. On zero the quit succeeded, so the guild area is
        // shown and UPDATE_PLAYER_PANEL is broadcast.
        int errCode = (int)args[0];

        if (errCode == 0)
        {
            objGuild.SetActive(true);
            Facade.Instance.SendNotification("UPDATE_PLAYER_PANEL");
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnClose;
        Pool.GetComponent<UIEventListener>(btnMotifyName).onClick -= _OnBtnMotifyName;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIcon).onClick -= _OnBtnMotifyPlayerIcon;
        Pool.GetComponent<UIEventListener>(btnMotifyPlayerIconFrame).onClick -= _OnBtnMotifyPlayerIconFrame;
        Pool.GetComponent<UIEventListener>(btnExit).onClick -= _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(btnExitGuild).onClick -= _OnClickExitGuide;
        Pool.GetComponent<UIEventListener>(btnBlindEmail).onClick -= _OnClickBlindEmail;
        Pool.GetComponent<UIEventListener>(btnSystemSeting).onClick -= _OnClickSystemSeting;

        ProtocolManager.RemoveListener(30007, _OnQuitGuild);
        
    }    
    
    void _OnClickBlindEmail(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        // Mail binding from this panel is not opened, so the click only shows the not_open hint.
        Hint.Show(OTManager.Get("not_open"));
    }

    void _OnClickExitGuide(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        // There are three outcomes. In a guild, the player confirms and the quit request 30007 is
        // sent with no body. Below showGuildLevel, the level requirement is shown; for example,
        // level 10 with showGuildLevel 15 gives a hint containing "15". Otherwise the town right
        // bar is hidden and GuildModule opens.
        if (GuildManager.instance.IsHaveGuild)
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert");
            alert.SetAlertInfo(OTManager.Get("sure_to_exit_guild"), () =>
            {
                ProtocolManager.instance.SendMessage(30007, null);
            });
        }
        else if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
        {
            Hint.Show(OTManager.Get("guild_open_limit", new string[] { PlayerManager.instance.showGuildLevel.ToString() }));
        }
        else
        {
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
        }
    }
    void _OnClickBtnExit(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        SDKHelper.instance.DoExit();
    }

    public void UpdatePlayerPanel()
    {       
        UIUtil.SetPlayerIconSprite(playerIcon, PlayerManager.me.playerIcon.ToString());
        // Finds the goods template whose id equals the player's frame id. When none matches, the
        // frame sprite keeps its previous name.
        GoodsEntity iconFrameEntity = Array.Find(TPLManager.instance.goodstplItems, e => e.id == PlayerManager.me.playerIconFrame);
        if (iconFrameEntity != null)
        {
            playerIconFrame.spriteName = iconFrameEntity.icon;
        }
        txtPlayerName.text = PlayerManager.me.playerName;
        txtPlayerLevel.text = PlayerManager.me.playerLevel.ToString();
        // Level 1 shows the shown exp over the full level-1 value. Higher levels show it over the
        // difference between this level's and the previous level's exp entries; for example,
        // entries 1000 and 700 at level 5 give "x/300".
        if (PlayerManager.me.playerLevel > 1)
        {
            // At level 90 the label shows the difference of the level 89 and level 88 entries
            // followed by "/ MAX". Left-to-right evaluation subtracts before concatenating, so
            // entries 5000 and 4000 give "1000/ MAX".
            if (PlayerManager.me.playerLevel == 90)
            {
                txtPlayerExp.text = PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 1).exp - PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 2).exp + "/ MAX";                
            }
            else
            {
                // The parentheses keep the subtraction numeric; without them each value would be
                // appended as text.
                txtPlayerExp.text = PlayerManager.me.playerShowExp + "/" + (PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).exp - PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel - 1).exp);
            }
            
        }
        else
        {
            txtPlayerExp.text = PlayerManager.me.playerShowExp + "/" + PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).exp;
        }
        // The hero cap comes from the argument-less GetPlayerLevelUpData overload, not from the
        // level-indexed calls above.
        txtHeroLevelLimit.text = PlayerManager.instance.GetPlayerLevelUpData().hero_max_lv.ToString();
        txtPlayerId.text = PlayerManager.me.playerId.ToString();
        // The guild labels switch between the player's guild id and name and the no-guild texts.
        // The ID label is blanked when there is no guild.
        if (GuildManager.instance.IsHaveGuild && GuildManager.instance != null)
        {
            txtGuild.text = OTManager.Get("quit_guild0");
            txtPlayerGuildID.text = GuildManager.instance.oneselfData.guildId.ToString();
            txtPlayerGuild.text = GuildManager.instance.oneselfData.guildName;
        }
        else
        {
            txtGuild.text = OTManager.Get("add_guild");
            txtPlayerGuildID.text = string.Empty;
            txtPlayerGuild.text = OTManager.Get("add_not_guild");
        }
    }
    void _OnBtnClose(UnityEngine.GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_PLAYER_PANEL");
    }
    void _OnBtnMotifyName(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MOTIFY_PLAYERNAME_PANEL");
    }
    void _OnBtnMotifyPlayerIcon(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_MOTIFY_PLAYERICON_PANEL");
    }  
}
