/*
 * Opens, closes and refreshes the player info panel in answer to three notifications, holding at
 * most one PlayerPanel. SHOW fetches a panel only when none is held and then refreshes it, HIDE
 * recycles the held panel to the pool and drops the reference, and UPDATE refreshes only while a
 * panel is held, so an update before any SHOW does nothing.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 玩家信息界面
/// </summary>
public class PlayerMediator : Mediator
{
    public new const string NAME = "PlayerMediator";

    PlayerPanel _playerPanel;

    public PlayerMediator()
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { "SHOW_PLAYER_PANEL", "HIDE_PLAYER_PANEL", "UPDATE_PLAYER_PANEL" };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_PLAYER_PANEL":
                if (_playerPanel == null)
                {
                    _playerPanel = Pool.GetUI<PlayerPanel>("GUI_PlayerPanel");
                }
                _playerPanel.UpdatePlayerPanel();
                break;
            case "HIDE_PLAYER_PANEL":
                if (_playerPanel != null)
                {
                    Pool.Recycle(_playerPanel.gameObject);
                    // Dropping the reference makes the next SHOW fetch a panel from the pool
                    // instead of touching the recycled one.
                    _playerPanel = null;
                }
                break;
            case "UPDATE_PLAYER_PANEL":
                if (_playerPanel != null)
                {
                    _playerPanel.UpdatePlayerPanel();
                }
                break;
        }
    }
}
