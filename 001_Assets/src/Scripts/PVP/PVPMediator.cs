/*
 * Tracks the arena panel, the opponent info panel and the fight record panel. Each opens from the
 * pool on its SHOW notification and is closed and cleared on its HIDE notification. The update
 * cases refresh a panel only while its reference is set, so they do nothing when it is closed. The
 * buy notice and rank panels open without a kept reference. When a battle exits, a PVP battle
 * sends SHOW_PVP_PANEL back through this mediator to reopen the arena.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using MSG = NetProtocol;

// Opens, updates and closes the arena's panels.
public class PVPMediator : Mediator
{
    public new static string NAME = "PVPMediator";

    private PVPPanel _panel;
    private PVPPlayerInfoPanel _playerInfoPanel;
    private PVPFightRecordPanel _recordPanel;

    public PVPMediator() : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "SHOW_PVP_PANEL", "HIDE_PVP_PANEL", "UPADAE_PVP_PANEL", "UPDATE_PVP_TIMES",
            "SHOW_PVP_PLAYERINFO_PANEL", "HIDE_PVP_PLAYERINFO_PANEL", "Get_PLAYER_PET_INFO",
            "SHOW_PVP_FIGHT_RECORD_PANEL", "HIDE_PVP_FIGHT_RECORD_PANEL", "UPDATE_PVP_FIGHT_RECORD_PANEL",
            "SHOW_PVP_BUY_NOTICE", "SHOW_PVP_RANK_PANEL", "EXTERNAL_EXIT_DOTA",
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_PVP_PANEL":
                if (_panel == null)
                {
                    _panel = Pool.GetUI<PVPPanel>("GUI_PVPPanel");
                }
                break;
            case "HIDE_PVP_PANEL":
                if (_panel != null)
                {
                    _panel.ToClosePanel();
                    _panel = null;
                }
                break;
            case "UPADAE_PVP_PANEL":
                if (_panel != null)
                {
                    _panel.UpdatePVPPanelInfo();
                }
                break;
            case "UPDATE_PVP_TIMES":
                if (_panel != null)
                {
                    _panel.UpdatePVPTimes();
                }
                break;
            case "SHOW_PVP_PLAYERINFO_PANEL":
                // Unlike the other panels, this one is fetched from the pool on every SHOW and
                // then filled with the body as a Player_list.
                _playerInfoPanel = Pool.GetUI<PVPPlayerInfoPanel>("GUI_PVPPlayerInfoPanel");
                _playerInfoPanel.UpdatePlayerInfoPanel(notification.Body as MSG.Player_list);
                break;
            case "HIDE_PVP_PLAYERINFO_PANEL":
                if (_playerInfoPanel != null)
                {
                    _playerInfoPanel.ToClosePanel();
                    _playerInfoPanel = null;
                }
                break;
            case "Get_PLAYER_PET_INFO":
                if (_playerInfoPanel != null)
                {
                    // Refreshes the opponent's pets only while the info panel is open.
                    _playerInfoPanel.UpdatePlayerPetInfo();
                }
                break;
            case "SHOW_PVP_FIGHT_RECORD_PANEL":
                if (_recordPanel == null)
                {
                    _recordPanel = Pool.GetUI<PVPFightRecordPanel>("GUI_PVPFightRecordPanel");
                }
                break;
            case "HIDE_PVP_FIGHT_RECORD_PANEL":
                if (_recordPanel != null)
                {
                    _recordPanel.ToClosePanel();
                    _recordPanel = null;
                }
                break;
            case "UPDATE_PVP_FIGHT_RECORD_PANEL":
                if (_recordPanel != null)
                {
                    _recordPanel.UpdatePVPFightRecordPanel();
                }
                break;
            case "SHOW_PVP_BUY_NOTICE":
                // Passes 2f to ShowNotice and keeps no reference, so there is no HIDE case for it.
                Pool.GetUI<PVPBuyNoticePanel>("GUI_PVPBuyNoticePanel", true).ShowNotice(2f);
                break;
            case "SHOW_PVP_RANK_PANEL":
                // Opens the rank panel and switches it to the arena ranking.
                Pool.GetUI<AllRankPanel>("GUI_AllRankPanel").GoPvpRank();
                break;
            case "EXTERNAL_EXIT_DOTA":
                // Expects an object[] body whose first element is the MutualDotaData; PVPModule
                // also binds this name to ExitPVPFightCmd, so that command gets the same
                // notification.
                MutualDotaData data = (notification.Body as object[])[0] as MutualDotaData;
                if (data != null && data.type == DotaType.PVP)
                {
                    // Other battle types leave the arena closed.
                    SendNotification("SHOW_PVP_PANEL");
                }
                break;
        }
    }
}
