/*
 * Mediator that owns the super lottery main, help and result panels, taking each from Pool on its
 * SHOW note and recycling it on its HIDE note. ListNotificationInterests declares twelve notes and
 * HandleNotification routes them. Update and show-section notes reach the main or result panel
 * only while it is open and are ignored otherwise. Each panel field doubles as an open flag: null
 * means closed, so a repeated SHOW spawns no duplicate and a HIDE on a closed panel does nothing.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Basic.Manager;
using Basic.Managers;

public class SuperLotteryMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME; the constructor registers under it and SuperLotteryModule removes the
    /// mediator by it.
    /// </summary>
    public new static string NAME = "SuperLotteryMediator";
    private SuperLotteryPanel _superLotteryPanel;
    private SuperLotteryHelpPanel _superLotteryHelpPanel;
    private SuperLotteryResultPanel _superLotteryResultPanel;

    public SuperLotteryMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Drops the main and help panel references without recycling their objects; the result panel
    /// reference is left unchanged.
    /// </summary>
    public override void OnRemove()
    {
        _superLotteryPanel = null;
        _superLotteryHelpPanel = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationInterests = new List<string>();
        notificationInterests.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL);
        notificationInterests.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL);
        notificationInterests.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_PANEL);
        notificationInterests.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND);
        notificationInterests.Add(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST);
        notificationInterests.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL);
        notificationInterests.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL);
        notificationInterests.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST);
        notificationInterests.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_ALL_BOUNS);
        notificationInterests.Add(SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL);
        notificationInterests.Add(SuperLotteryNotes.HIDE_SUPER_LOTTERY_RESULT_PANEL);
        notificationInterests.Add(SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN);
        return notificationInterests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL:
                // Created only when none is open; a second SHOW leaves the existing panel
                // untouched.
                if (_superLotteryPanel == null)
                {
                    _superLotteryPanel = Pool.GetUI("GUI_SuperLotteryPanel").GetComponent<SuperLotteryPanel>();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_PANEL:
                if (_superLotteryPanel != null)
                {
                    // Recycled before the reference is cleared, so the next SHOW takes a fresh
                    // instance from the pool.
                    Pool.Recycle(_superLotteryPanel.gameObject);
                    _superLotteryPanel = null;
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_PANEL:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.UpdateSuperLotteryPanel();
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.UpdateSuperLotteryDiamond();
                }
                break;
            case SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.UpdateMyBetList();
					// A bet list change also refreshes the lottery icon state.
					_superLotteryPanel.ChangeLotteryIconState();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL:
                if (_superLotteryHelpPanel == null)
                {
                    _superLotteryHelpPanel = Pool.GetUI("GUI_SuperLotteryRulePanel").GetComponent<SuperLotteryHelpPanel>();
                    // The help panel is filled once, right after it is created.
                    _superLotteryHelpPanel.UpdateSuperLotteryHelpPanel();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL:
                if (_superLotteryHelpPanel != null)
                {
                    Pool.Recycle(_superLotteryHelpPanel.gameObject);
                    _superLotteryHelpPanel = null;
                    if (_superLotteryPanel != null)
                    {
                        // Closing help restarts the lottery effect on the main panel if that panel
                        // is open.
                        _superLotteryPanel.ShowLotteryFx();
                    }
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.ShowSuperLotteryBetList();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_ALL_BOUNS:
                if (_superLotteryPanel != null)
                {
                    _superLotteryPanel.ShowSuperLotteryAllBouns();
                }
                break;
            case SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL:
                if (_superLotteryResultPanel == null)
                {
                    _superLotteryResultPanel = Pool.GetUI("GUI_SuperLotteryResultPanel").GetComponent<SuperLotteryResultPanel>();
                    // The result panel is filled once at creation; a repeated SHOW does not
                    // refresh it.
                    _superLotteryResultPanel.UpdateSuperLotteryResultPanel();
                }
                break;
            case SuperLotteryNotes.HIDE_SUPER_LOTTERY_RESULT_PANEL:
                if (_superLotteryResultPanel != null)
                {
                    Pool.Recycle(_superLotteryResultPanel.gameObject);
                    _superLotteryResultPanel = null;
                }
                break;
            case SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN:
                if (_superLotteryResultPanel != null)
                {
                    // Disables the result panel's reward button; ignored when no result panel is
                    // open.
                    _superLotteryResultPanel.SetBetRewardBtnEnable(false);
                }
                break;
            // Notes outside the declared interests are ignored.
            default:
                break;
        }
    }
}
