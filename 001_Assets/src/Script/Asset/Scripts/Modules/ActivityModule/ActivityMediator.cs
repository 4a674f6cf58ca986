/*
 * Keeps one reference for each activity panel and guild expedition panel. Each panel is created
 * from the pool on its SHOW notification, and closed and cleared on its HIDE notification. A SHOW
 * while the panel is already open reuses the same instance, and the details, level and expedition
 * cases refresh it every time. A BookManager event for activity times refreshes whichever of the
 * two details panels is open.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

// Opens and closes the activity copies' panels: the list, a copy's details and a turn; and the guild expedition's
// list and details, whose turns open the same turn panel.
public class ActivityMediator : Mediator
{
    /// <summary>
    /// A static field rather than a const; ActivityModule removes the mediator by this value.
    /// </summary>
    public new static string NAME = "ActivityMediator";

    private ActivityBattlePanel _battlePanel;
    private ActivityDetailsPanel _detailsPanel;
    private ActivityLevelPanel _levelPanel;
    private GuildExpeditionPanel _expeditionPanel;
    private GuildExpeditionDetailPanel _expeditionDetailPanel;

    public ActivityMediator() : base(NAME)
    {
    }

    // A copy's times (27000) come after its details panel opens.
    public override void OnRegister()
    {
        // Added here and removed in OnRemove, so the listener lives exactly as long as the
        // mediator is registered.
        EventManager.AddListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnTimeData);
    }

    public override void OnRemove()
    {
        EventManager.RemoveListener(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnTimeData);
    }

    private void _OnTimeData(params object[] args)
    {
        // Each panel is refreshed only while open; a null reference means it was never shown or
        // was hidden.
        if (_detailsPanel != null)
        {
            _detailsPanel.UpdateContent();
        }
        if (_expeditionDetailPanel != null)
        {
            _expeditionDetailPanel.UpdateContent();
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            NotificationName.SHOW_ACTIVITY_BATTLE_PANEL,
            NotificationName.HIDE_ACTIVITY_BATTLE_PANEL,
            NotificationName.SHOW_ACTIVITY_DETAILS_PANEL,
            NotificationName.HIDE_ACTIVITY_DETAILS_PANEL,
            NotificationName.SHOW_ACTIVITY_LEVEL_PANEL,
            NotificationName.HIDE_ACTIVITY_LEVEL_PANEL,
            "SHOW_GUILD_EXPEDITION",
            "HIDE_GUILD_EXPEDITION",
            "SHOW_GUILD_EXPEDITION_DETAIL_PANEL",
            "HIDE_GUILD_EXPEDITION_DETAIL_PANEL",
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationName.SHOW_ACTIVITY_BATTLE_PANEL:
                if (_battlePanel == null)
                {
                    // The battle panel takes no body and is not refreshed on a repeated SHOW.
                    _battlePanel = Pool.GetUI<ActivityBattlePanel>("GUI_ActivityBattlePanel");
                }
                break;
            case NotificationName.HIDE_ACTIVITY_BATTLE_PANEL:
                if (_battlePanel != null)
                {
                    _battlePanel.ToClosePanel();
                    _battlePanel = null;
                }
                break;
            case NotificationName.SHOW_ACTIVITY_DETAILS_PANEL:
                if (_detailsPanel == null)
                {
                    _detailsPanel = Pool.GetUI<ActivityDetailsPanel>("GUI_ActivityDetailsPanel");
                }
                // The body is cast with as, so anything other than a BookChapter reaches
                // InitContent as null.
                _detailsPanel.InitContent(notification.Body as Config.BookChapter);
                break;
            case NotificationName.HIDE_ACTIVITY_DETAILS_PANEL:
                if (_detailsPanel != null)
                {
                    _detailsPanel.ToClosePanel();
                    // Clearing the reference makes the next SHOW fetch a new panel and keeps
                    // _OnTimeData from refreshing a closed one.
                    _detailsPanel = null;
                }
                break;
            case NotificationName.SHOW_ACTIVITY_LEVEL_PANEL:
                if (_levelPanel == null)
                {
                    _levelPanel = Pool.GetUI<ActivityLevelPanel>("GUI_ActivityLevelPanel");
                }
                // Follows the same rule, with a BookTurn body.
                _levelPanel.UpdateLevelPanel(notification.Body as Config.BookTurn);
                break;
            case NotificationName.HIDE_ACTIVITY_LEVEL_PANEL:
                if (_levelPanel != null)
                {
                    _levelPanel.ToClosePanel();
                    _levelPanel = null;
                }
                break;
            case "SHOW_GUILD_EXPEDITION":
                if (_expeditionPanel == null)
                {
                    _expeditionPanel = Pool.GetUI<GuildExpeditionPanel>("GUI_GuildExpeditionPanel");
                }
                // The expedition list takes no body and is rebuilt on every SHOW.
                _expeditionPanel.UpdateGuildExpeditionPanel();
                break;
            case "HIDE_GUILD_EXPEDITION":
                if (_expeditionPanel != null)
                {
                    _expeditionPanel.ToClosePanel();
                    _expeditionPanel = null;
                }
                break;
            case "SHOW_GUILD_EXPEDITION_DETAIL_PANEL":
                if (_expeditionDetailPanel == null)
                {
                    _expeditionDetailPanel = Pool.GetUI<GuildExpeditionDetailPanel>("GUI_GuildExpeditionDetailPanel");
                }
                // Uses the same BookChapter body as the activity details panel.
                _expeditionDetailPanel.InitContent(notification.Body as Config.BookChapter);
                break;
            case "HIDE_GUILD_EXPEDITION_DETAIL_PANEL":
                if (_expeditionDetailPanel != null)
                {
                    _expeditionDetailPanel.ToClosePanel();
                    // As with the activity details, clearing this reference stops time events from
                    // refreshing the closed expedition details.
                    _expeditionDetailPanel = null;
                }
                break;
        }
    }
}
