/*
 * Opens and closes the four sign-in panels in response to notifications. Each field holds the live
 * panel instance. A show notification takes the panel from the pool only when its field is null,
 * so repeats are ignored, and the matching hide closes the panel and clears the field. Opening the
 * main sign-in panel first hides the other non-Alert panels, and closing it brings them back, with
 * each panel's justHide flag recording which ones were hidden.
 */
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class SignMediator : Mediator
{
    #region Members

    public static string NAME = "SignMediator";

    private SignInPanel _signInPanel;
    private SignInRewardPanel _signInRewardPanel;
    private SignInRewardItemInfoPanel _signInRewardItemInfoPanel;
    private GetSignInRewardPanel _getSignInRewardPanel;

    #endregion

    #region  Methods

    public SignMediator() : base(NAME) { }

    public override void OnRegister() { }

    public override void OnRemove()
    {
        _signInPanel = null;

    }

    /// <summary>
    /// Only these names reach HandleNotification, so a new case added below also needs its name
    /// here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> noticList = new List<string>();
        noticList.Add(SignInNote.SHOW_SIGNIN_PANEL);
        noticList.Add(SignInNote.HIDE_SIGNIN_PANEL);
        noticList.Add(SignInNote.UPDATE_SIGNIN_PANEL);
        noticList.Add(SignInNote.SHOW_SIGNINREWARD_PANEL);
        noticList.Add(SignInNote.HIDE_SIGNINREWARD_PANEL);
        noticList.Add(SignInNote.SHOW_SIGNIN_ITEM_INFO);
        noticList.Add(SignInNote.HIDE_SIGNIN_ITEM_INFO);
        noticList.Add(SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL);
        noticList.Add(SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL);

        return noticList;
    }
    /// <summary>
    /// Marks every non-Alert panel first, then deactivates them, so the marks record the set that
    /// _ShowAllPanel restores.
    /// </summary>
    public void _HideAllPanel()
    {
        Panel.allPanels.ForEach(p => {
            if (!(p is Alert))
            {
                p.justHide = true;
            }
        });
        Panel.allPanels.ForEach(p => {
            if (!(p is Alert) && p != null)
            {
                p.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Reactivates only the marked panels, then clears every mark so the next hide starts fresh.
    /// </summary>
    public void _ShowAllPanel()
    {
        Panel.allPanels.ForEach(p =>
        {
            if (p != null && p.justHide == true)
            {
                p.gameObject.SetActive(true);
            }
        });
        Panel.allPanels.ForEach(p =>
        {
            p.justHide = false;
        });
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SignInNote.SHOW_SIGNIN_PANEL:
                // Hides other panels each time this arrives, even when the sign-in panel is
                // already open; only a newly created panel triggers UPDATE_SIGNINMONTH.
                _HideAllPanel();
                if (_signInPanel == null)
                {
                    _signInPanel = Pool.GetUI("GUI_SignInPanel").GetComponent<SignInPanel>();
                    SendNotification("UPDATE_SIGNINMONTH");
                }
                break;
            case SignInNote.HIDE_SIGNIN_PANEL:
                if (_signInPanel != null)
                {
                    _signInPanel.ToClosePanel();
                    _signInPanel = null;
                }
                // Restores the panels hidden when the sign-in panel opened; this also runs when no
                // sign-in panel was open.
                _ShowAllPanel();
                break;
            case SignInNote.UPDATE_SIGNIN_PANEL:
                // Refreshes only an open panel; SignInPanel reads the stored data itself when it
                // next opens.
                if (_signInPanel != null)
                {
                    _signInPanel.UpdateSignInPanel();
                }
                break;
            case SignInNote.SHOW_SIGNINREWARD_PANEL:
                if (_signInRewardPanel == null)
                {
                    _signInRewardPanel = Pool.GetUI("GUI_SignInRewardPanel").GetComponent<SignInRewardPanel>();
                }
                break;
            case SignInNote.HIDE_SIGNINREWARD_PANEL:
                if (_signInRewardPanel != null)
                {
                    _signInRewardPanel.ToClosePanel();
                    _signInRewardPanel = null;
                }
                break;
            case SignInNote.SHOW_SIGNIN_ITEM_INFO:
                if (_signInRewardItemInfoPanel == null)
                {
                    _signInRewardItemInfoPanel = Pool.GetUI("GUI_SignInRewardItemInfoPanel").GetComponent<SignInRewardItemInfoPanel>();
                    // The body must be a boxed int; the unboxing cast throws for null or any other
                    // type. Content is filled only on creation, so a second show while the panel
                    // is open changes nothing.
                    _signInRewardItemInfoPanel.UpdateSignInRewardItemInfoPanel((int)notification.Body);
                }
                break;
            case SignInNote.HIDE_SIGNIN_ITEM_INFO:
                if (_signInRewardItemInfoPanel != null)
                {
                    _signInRewardItemInfoPanel.ToClosePanel();
                    _signInRewardItemInfoPanel = null;
                }
                break;
            case SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL:
                if (_getSignInRewardPanel == null)
                {
                    _getSignInRewardPanel = Pool.GetUI("GUI_GetSignInRewardPanel").GetComponent<GetSignInRewardPanel>();
                    // As with the item info, content is filled only when the panel is first
                    // created, from the proxy's stored claim reply.
                    _getSignInRewardPanel.UpdateGetSignInRewardPanel();
                }
                break;
            case SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL:
                if (_getSignInRewardPanel != null)
                {
                    _getSignInRewardPanel.ToClosePanel();
                    _getSignInRewardPanel = null;
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
