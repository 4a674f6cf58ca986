/*
 * Mediates the login screen. On register it recycles every UI panel under the 2D UI layer and
 * shows the entry view. It handles the LoginNotes notifications by opening or recycling the
 * server-select and notice panels. Each panel is held in a field, so a repeated show or hide does
 * nothing. Opening either panel sends HIDE_LOGIN_LOGO and closing it sends SHOW_LOGIN_LOGO, which
 * this mediator handles itself by toggling the entry view's logo. The Facebook and Game Center
 * notes show or hide a loading overlay.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;

public class LoginMediator : Mediator
{
    public static string NAME = "LoginMediator";

    private EnterView _UI;
    private NoticePanel _noticePanel; // 公告面板
    private ServerSelectPanel _selectpanel; // 服务器选择面板
    private PsdSendPanel _psdSendPanel; // 密码发送面板


    public LoginMediator() : base(NAME) { }

    public override void OnRegister()
    {
        // 回收 UI 层中已有的面板
        var uipanel = Scene.Instance.uiLayer2D.GetComponentsInChildren<UIPanel>();
        foreach (var item in uipanel)
        {
            // GetComponentsInChildren also returns the layer's own UIPanel, so that one is skipped
            // to keep the layer itself alive.
            if (item.gameObject != Scene.Instance.uiLayer2D.gameObject)
            {
                Pool.Recycle(item.gameObject);
            }
        }

        _UI = Pool.GetUI<EnterView>("GUI_Entry");
    }

    public override void OnRemove()
    {
        if (_UI != null)
        {
            // The login animation is cleaned up before the view is returned to the pool.
            _UI.CleanLoginAnim();
        }
        Pool.Recycle(_UI.gameObject); // 回收登录界面
        _UI = null;

        this._noticePanel = null;
    }

    /// <summary>
    /// Only the names listed here are routed to HandleNotification; a note left off this list never
    /// reaches the switch.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(LoginNotes.SHOW_SELECT_PANEL);
        list.Add(LoginNotes.HIDE_SELECT_PANEL);
        list.Add(LoginNotes.UPDATE_SERVER);
        list.Add(LoginNotes.SHOW_LOGIN_NOTICE);
        list.Add(LoginNotes.HIDE_LOGIN_NOTICE);
        list.Add(LoginNotes.SHOW_LOGIN_LOGO);
        list.Add(LoginNotes.HIDE_LOGIN_LOGO);
        list.Add(LoginNotes.SHOW_CONNECT_FACEBOOK);
        list.Add(LoginNotes.HIDE_CONNECT_FACEBOOK);
        list.Add(LoginNotes.SHOW_CONNECT_GAMECENTER);
        list.Add(LoginNotes.HIDE_CONNECT_GAMECENTER);
        list.Add(LoginNotes.PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case LoginNotes.UPDATE_SERVER:
                if (_UI != null)
                {
                    _UI.UpdateServer();
                }
                break;

            case LoginNotes.SHOW_SELECT_PANEL:
                if (this._selectpanel == null)
                {
                    GameObject panel = Pool.GetUI("GUI_SelectServer");
                    this._selectpanel = panel.GetComponent<ServerSelectPanel>();
                    // Hiding the logo goes through a notification, which comes back into this
                    // mediator's HIDE_LOGIN_LOGO case.
                    SendNotification(LoginNotes.HIDE_LOGIN_LOGO);
                }
                break;

            case LoginNotes.HIDE_SELECT_PANEL:
                if (this._selectpanel != null)
                {
                    Pool.Recycle(this._selectpanel.gameObject);
                    this._selectpanel = null;
                    this.SendNotification(LoginNotes.SHOW_LOGIN_LOGO);
                }
                break;

            case LoginNotes.SHOW_LOGIN_NOTICE:
                if (this._noticePanel == null)
                {
                    this._noticePanel = Pool.GetUI("GUI_NoticePanel").GetComponent<NoticePanel>();
                    // The notice content is filled in right after the panel is taken from the
                    // pool.
                    _noticePanel.UpdateNoticePanel();
                    this.SendNotification(LoginNotes.HIDE_LOGIN_LOGO);
                }
                break;

            case LoginNotes.HIDE_LOGIN_NOTICE:
                if (this._noticePanel != null)
                {
                    Pool.Recycle(this._noticePanel.gameObject);
                    this._noticePanel = null;
                    this.SendNotification(LoginNotes.SHOW_LOGIN_LOGO);
                }
                break;

            case LoginNotes.SHOW_LOGIN_LOGO:
                if (this._UI != null)
                {
                    this._UI.GoLogo.SetActive(true);
                }
                break;

            case LoginNotes.HIDE_LOGIN_LOGO:
                if (this._UI != null)
                {
                    this._UI.GoLogo.SetActive(false);
                }
                break;

            case LoginNotes.SHOW_CONNECT_FACEBOOK:
                LoadingPanel.ShowLoading(OTManager.Get("hint_connect_facebook"), true);
                break;

            case LoginNotes.HIDE_CONNECT_FACEBOOK:
                LoadingPanel.HideLoading();
                break;

            case LoginNotes.SHOW_CONNECT_GAMECENTER:
                LoadingPanel.ShowLoading(OTManager.Get("hint_connect_gameCenter"), true);
                break;

            case LoginNotes.HIDE_CONNECT_GAMECENTER:
                LoadingPanel.HideLoading();
                break;

            // Forwards the progress-panel pairing to the entry view.
            case LoginNotes.PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL:
                _UI.PairToFitLoginPrepareProgressPanel();
                break;

            default:
                break;
        }
    }
}
