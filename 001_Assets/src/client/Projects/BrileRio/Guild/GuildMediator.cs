/*
 * Runs the guild screens while the guild module is registered with the PureMVC facade. OnRegister
 * snapshots and hides every active fixed-depth panel, subscribes to the player's own-guild-info
 * event, and opens either the main view or the enter panel depending on membership. OnRemove
 * unsubscribes and reactivates the snapshot. HandleNotification routes each facade notification to
 * whichever tracked panel field is non-null. Panels come from Pool.GetUI and go back through
 * Pool.Recycle or their own close call, after which the field is nulled so the next show builds a
 * fresh instance.
 */
using PureMVC.Patterns;
using Basic.Managers;

public class GuildMediator : Mediator
{
	/// <summary>
	/// Key the facade stores this mediator under; GuildModule._Dispose removes the mediator by this
	/// value.
	/// </summary>
	public static string NAME = "GuildMediator";
    /// <summary>
    /// Non-null only while the main view is open; _ShowGuildMainView creates it on null and
    /// _HideMainView closes it and resets it to null.
    /// </summary>
    private GuildMainView guildMainView;
    /// <summary>
    /// Non-null only while the enter panel is open; _HideGuildCreatePanel recycles it and resets it
    /// to null.
    /// </summary>
    private GuildEnterPanel guildEnterPanel;
    private GuildTeamEditorPanel _guildTeamEditorPanel;
    /// <summary>
    /// Panels that were showing when the mediator registered; filled by _HideEnterPanels and set to
    /// null by _ShowEnterPanels after they are restored.
    /// </summary>
    private System.Collections.Generic.List<Panel> _enterShownPanels;
	   
	public GuildMediator():base(NAME)
	{

    }
	
	public override void OnRegister()
	{
        // Runs before any guild panel is opened, so the snapshot holds only the panels that were
        // showing beforehand and not the guild view opened next.
        _HideEnterPanels();

        // Re-evaluates membership each time GuildManager reports a change to the player's own
        // guild info, for example after joining or leaving.
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, OnUpdateOneselfInfo, false, false);
        _ShowGuildEntry();
	}

    private void _HideEnterPanels()
    {
        // FindAll returns a new list, so panels opened later are not added to it; null entries and
        // inactive panels are left out.
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p != null && p.gameObject.activeSelf);
        // Every snapshot panel gets justHide set before any is deactivated; _ShowEnterPanels
        // reverses this by reactivating first and then clearing the flag.
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
    }

    private void _ShowEnterPanels()
    {
        foreach (var panel in _enterShownPanels)
        {
            // A panel destroyed since the snapshot compares equal to null under Unity's object
            // equality and is skipped.
            if (panel != null)
            {
                panel.gameObject.SetActive(true);
                panel.justHide = false;
            }
        }

        _enterShownPanels = null;
    }

    public override void OnRemove()
	{
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, OnUpdateOneselfInfo);
        _ShowEnterPanels();
    }

    /// <summary>
    /// When the player has a guild, the enter panel is recycled and the main view opened; otherwise
    /// the main view is closed and the enter panel opened. Each show does nothing if its panel is
    /// already open, so repeated events do not stack panels.
    /// </summary>
    void OnUpdateOneselfInfo(params object[] args)
    {
        if (GuildManager.instance.IsHaveGuild)
        {
            _HideGuildCreatePanel();
            _ShowGuildMainView();            
        }
        else
        {
            _HideMainView();
            _ShowGuildCreatePanel();
        }
    }

    /// <summary>
    /// Opens the screen that matches current membership without closing the other one; used on
    /// registration and after a guild fight.
    /// </summary>
    private void _ShowGuildEntry()
    {
        if (GuildManager.instance.isHaveGuild)
        {
            _ShowGuildMainView();
        }
        else
        {
            _ShowGuildCreatePanel();
        }
    }

    private void _ShowGuildMainView()
    {
        if (guildMainView == null)
        {
            var go = Pool.GetUI("GUI_GuildMainView");

            guildMainView = Pool.GetComponent<GuildMainView>(go);
        }
    }

    private void _ShowGuildCreatePanel()
    {
        if (guildEnterPanel == null)
        {
            var go = Pool.GetUI("GUI_GuildEnterPanel");
            guildEnterPanel = go.GetComponent<GuildEnterPanel>();
        }
    }

    /// <summary>
    /// Recycling returns the object to the pool, and clearing the field makes the next
    /// _ShowGuildCreatePanel fetch a new instance.
    /// </summary>
    private void _HideGuildCreatePanel()
    {
        if (guildEnterPanel != null)
        {
            Pool.Recycle(guildEnterPanel.gameObject);
            guildEnterPanel = null;
        }
    }

    private void OnCloseEnterPanel(UnityEngine.GameObject go)
    {
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
    }

    /// <summary>
    /// Fetches a new member-info panel on every call and fills it from the reply; it is not kept in
    /// a field, so this mediator never recycles it.
    /// </summary>
    private void _ShowGuildMemberInfo(NetProtocol.Guild_player_infoDown down)
    {
        var go = Pool.GetUI("GUI_GuildMemberInfo");
        go.GetComponent<GuildMemberInfoPanel>().UpdateContent(down);
    }

    /// <summary>
    /// Steps run in order: hide the view's children, send HIDE_SHOP, close the view, then drop the
    /// reference so a later show creates a fresh view.
    /// </summary>
    private void _HideMainView()
    {
        if (guildMainView != null)
        {
            guildMainView.HideAll();
            SendNotification("HIDE_SHOP");
            guildMainView.ToClosePanel();
            guildMainView = null;
        }
    }

    private void _UpdateGuildPower()
    {
        if (guildMainView != null)
        {
            guildMainView.UpdatePower();
        }
    }

    private void _AfterGuildFight()
    {
        _ShowGuildEntry();
    }

    private void _ShowGuildFightPanel()
    {
        if (guildMainView != null)
        {
            guildMainView.ShowGuildFightPanel();
        }
    }	
	
	/// <summary>
	/// PureMVC delivers only the names listed here to HandleNotification, so a new case also needs
	/// its name added to this list.
	/// </summary>
	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
        var notifyList = new System.Collections.Generic.List<string>();
        notifyList.Add("SHOW_ALL_GUILD_LIST");
        notifyList.Add("JOIN_GUILD_SUCCESS");
        notifyList.Add("JOIN_GUILD_FAILED");
        notifyList.Add("CANEL_JOIN_GUILD_SUCCESS");
        notifyList.Add("APPLIED_GUILDS_DATA");
        notifyList.Add("APPLIED_MEMBER_DATA");
        notifyList.Add("QUIT_GUILD_SUCCESS");
        notifyList.Add("GUILD_FIGHT_INFO_DATA");
        notifyList.Add("EXTERNAL_ENTER_DOTA_SUCCESS");
        notifyList.Add("GUILD_RANK_DATA");
        notifyList.Add("GUILD_PLAYER_RANK_DATA");
        notifyList.Add("FIGHT_STATISTICS_DATA");
        notifyList.Add("HIDE_GUILD_MAIN_VIEW");
        notifyList.Add("HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT");
        notifyList.Add("UPDATE_GUILD_POWER");
        notifyList.Add("GEI_GUILD_PLAYER_INFO");
        notifyList.Add("BE_REMOVED_FROM_GUILD");
        notifyList.Add("EXTERNAL_EXIT_DOTA");
        notifyList.Add("SHOW_EDITOR_GUILD_FIGHT_TEAM");
        notifyList.Add("UPDATE_EDITOR_GUILD_FIGHT_TEAM");
        notifyList.Add("HIDE_EDITOR_GUILD_FIGHT_TEAM");
        notifyList.Add("CHANGE_EDITOR_GUILD_TEAM_STATE");
        notifyList.Add("GOTO_PRIVATE_CHAT");
        notifyList.Add("SHOW_GUILD_INFO_PANEL");
        notifyList.Add("HIDE_GUILD_INFO_PANEL");
        notifyList.Add("SHOW_GUILD_ROB_PLAYER_INFO_PANEL");
        notifyList.Add("SHOW_GUILD_MANAGER_LIST");
        notifyList.Add("SHOW_GUILD_SETTINGS");
        notifyList.Add("SHOW_GUILD_MOTIFY_ICON");
        notifyList.Add("UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX");

        return notifyList;
    }
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		// Most cases check a panel field first, so a notification that arrives while its panel is
		// closed is dropped.
		switch(notification.Name)
		{
		case "SHOW_ALL_GUILD_LIST":
            if (null != guildEnterPanel)
            {
                guildEnterPanel.InitGuildList();
            }
			break;
		case "JOIN_GUILD_SUCCESS":
            if (null != guildEnterPanel)
            {
                guildEnterPanel.JoinComplete();
            }
			break;
		case "JOIN_GUILD_FAILED":
            if (null != guildEnterPanel)
            {
                guildEnterPanel.JoinFailed();
            }
			break;
		case "CANEL_JOIN_GUILD_SUCCESS":
            if (null != guildEnterPanel)
            {
                guildEnterPanel.CancelJoinComplete();
            }
			break;
        case "GEI_GUILD_PLAYER_INFO":
            _ShowGuildMemberInfo(notification.Body as NetProtocol.Guild_player_infoDown);
            break;
		case "APPLIED_GUILDS_DATA":
            if (null != guildEnterPanel)
            {
                guildEnterPanel.ApplayingGuild(notification.Body as System.Collections.Generic.List<long>);
            }
			break;
		case "APPLIED_MEMBER_DATA":
			// Forwarded as a GuildManager event; the `as` cast gives null if the body is not a
			// List<object[]>.
			EventManager.instance.DispatchEvent(GuildManager.instance,GuildManager.GUILD_APPLIED_MEMEBER_DATA, notification.Body as System.Collections.Generic.List<object[]>);
			break;
		case "QUIT_GUILD_SUCCESS":
            // Quitting and being removed are handled the same way: close the main view and remove
            // GuildModule from the module manager.
            _HideMainView();
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
			break;
        case "BE_REMOVED_FROM_GUILD":
            _HideMainView();
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
            break;
        case "GUILD_FIGHT_INFO_DATA":
            // Fight info is applied only while the main view is open; the fight panel is shown
            // before its data is pushed.
            if (guildMainView != null)
            {
                guildMainView.ShowGuildFightPanel();
                guildMainView.UpgradeGuildFight(notification.Body as NetProtocol.Guild_fight_infoDown);
            }
			break;
		case "EXTERNAL_ENTER_DOTA_SUCCESS":
			 // GuildModule maps GUILD_FIGHT_REWARD to GuildFightRewardCmd.
			 SendNotification("GUILD_FIGHT_REWARD");
			break;
		case "GUILD_RANK_DATA":
			// Rank arrays are dispatched with EventManager itself as the event target, unlike
			// applied-member data, which uses GuildManager.
			EventManager.instance.DispatchEvent(EventManager.instance,GuildManager.GUILD_RANK, notification.Body  as NetProtocol.Guild_rankDown[]);
            break;
        case "GUILD_ACTIVITY_RANK_DATA":
			EventManager.instance.DispatchEvent(EventManager.instance,GuildManager.GUILD_ACTIVITY_RANK, notification.Body  as NetProtocol.Guild_rankDown[]);
            break;
		case "GUILD_PLAYER_RANK_DATA":
            Log.Debug("Received GuildPlayerRankData");
            // The player-rank panel is not tracked in a field; it is found by type among all
            // panels, and the data is dropped if none is open.
            var guildPlayerPanel = Panel.allPanels.Find(p => p is GuildPlayerRankPanel) as GuildPlayerRankPanel;

            if (guildPlayerPanel != null)
            {
                guildPlayerPanel.ShowRank(notification.Body as NetProtocol.GuildPlayerRankItemInfo[]);
            }
			break;
		
		case "FIGHT_STATISTICS_DATA":
			if (guildMainView != null)
			{
				guildMainView.UpdateFightStatisticsContent(notification.Body as NetProtocol.Guild_fight_statistics[]);
			}
			break;
		
        case "HIDE_GUILD_MAIN_VIEW":
            _HideMainView();
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
            SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
            break;

        case "HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT":
            // Sets the static GuildProxy flag before the main view closes; the module stays
            // registered.
            GuildProxy.isWaitingForFightInfo = true;
            _HideMainView();
            break;

        case "UPDATE_GUILD_POWER":
            _UpdateGuildPower();
            break;

		case "EXTERNAL_EXIT_DOTA":
			// The body is an object array whose first element is a MutualDotaData; only the
			// GuildDota type is handled here. GuildModule also maps this name to
			// ExitGuildFightCmd, so that command receives it as well.
			object[] objs = notification.Body as object[];
			MutualDotaData dotaData = objs[0] as MutualDotaData;
			if(dotaData.type == DotaType.GuildDota)
			{	
                _AfterGuildFight();

                // The byte value 0 is passed as the body of GUILD_FIGHT_INFO, which GuildModule
                // maps to GuildInfoCmd.
                SendNotification("GUILD_FIGHT_INFO", (byte)0);

				CameraControl.instance.Change(CameraData.defaultType);
				// The reward panel opens only when points are positive; for example, 0 points
				// shows no panel.
				if(dotaData.points > 0)
				{	
					var rewardPanel = Pool.GetUI("GUI_GuildFightRewardPanel").GetComponent<GuildFightRewardPanel>();
					rewardPanel.SetResult(3, dotaData, dotaData.points);
				}
			}
			break;
		case "SHOW_EDITOR_GUILD_FIGHT_TEAM":
            var guildFightPanel = notification.Body as GuildFightPanel;

            // Only one editor exists at a time, and further show requests are ignored while it is
            // open. Its parent is set only on creation and only when the body is a
            // GuildFightPanel.
            if (_guildTeamEditorPanel == null)
            {
                _guildTeamEditorPanel = Pool.GetUI("GUI_GuildTeamEditorPanel").GetComponent<GuildTeamEditorPanel>();
                if (null != guildFightPanel)
                {
                    _guildTeamEditorPanel.parent = guildFightPanel;
                }
            }
			break;
		case "HIDE_EDITOR_GUILD_FIGHT_TEAM":
            if (_guildTeamEditorPanel != null)
            {
                // The parent's buff effects are activated before the editor goes back to the pool.
                _guildTeamEditorPanel.parent.ActivateBuffEffects();
                Pool.Recycle(_guildTeamEditorPanel.gameObject);
                _guildTeamEditorPanel = null;
            }
			break;
		case "UPDATE_EDITOR_GUILD_FIGHT_TEAM":
            if (_guildTeamEditorPanel != null)
            {
                _guildTeamEditorPanel.UpdateGuildTeamEditorPanel();
            }
			break;
		case "CHANGE_EDITOR_GUILD_TEAM_STATE":
            if (_guildTeamEditorPanel != null)
            {
                _guildTeamEditorPanel.UpdateGuildTeamEditorPanelEditor();
            }
			break;
        // GuildNotes constants equal the literal strings listed in ListNotificationInterests, so
        // these case labels match those names.
        case GuildNotes.GOTO_PRIVATE_CHAT:
            _HideMainView();
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
            SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
            this.SendNotification("SHOW_PRIVATE_CHAT");
            break;

        case GuildNotes.SHOW_GUILD_INFO_PANEL:
            // A direct cast, unlike the `as` casts above: a body of any other type throws
            // InvalidCastException.
            var guildMemberData = (NetProtocol.Get_guildDown)notification.Body;
            var guildInfoPanel = Pool.GetUI<GuildInfoPanel>("GUI_GuildPlayerInfoPanel", true);
            guildInfoPanel.UpdateContent(guildMemberData);
            break;

        case GuildNotes.HIDE_GUILD_INFO_PANEL:
            break;

        case GuildNotes.SHOW_GUILD_ROB_PLAYER_INFO_PANEL:
            var playerRobInfo = (NetProtocol.GetPlayerRobInfoDown)notification.Body;
            var guildPlayerRobPanel = Pool.GetUI<GuildRobPlayerInfoPanel>("GUI_GuildRobPlayerInfo", true);
            guildPlayerRobPanel.UpdateContent(playerRobInfo);
            break;

        case GuildNotes.SHOW_GUILD_MANAGER_LIST:
            // These panels are opened from the pool and are not tracked in fields, so this
            // mediator never recycles them.
            Pool.GetUI<GuildManagerListPanel>("GUI_GuildManagerPanel", true);
            break;

        case GuildNotes.SHOW_GUILD_SETTINGS:
            Pool.GetUI<GuildSettingPanel>("GUI_GuildSettingPanel", true);
            break;

        case GuildNotes.SHOW_GUILD_MOTIFY_ICON:
            Pool.GetUI<GuildMotifyIconPanel>("GUI_GuildMotifyIconPanel", true);
            break;

        case GuildNotes.UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX:
            if (guildMainView != null)
            {
                // Unboxing requires the body to be a boxed int.
                guildMainView.UpdateGuildFightPanelPagesIndex((int)notification.Body);
            }
            break;

        default:
			break;				
		}
	}
}
