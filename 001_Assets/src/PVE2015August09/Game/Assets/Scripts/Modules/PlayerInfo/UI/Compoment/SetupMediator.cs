/*
 * Opens and recycles the setup UI panels in answer to SetupNotes notifications. It keeps one field
 * per panel, so the matching hide note can return that same object to Pool and then clear the
 * field. SHOW_BIND_MAIL picks the unbound or the bound mail panel from the current account's mail.
 * SHOW_BIND_MAIL_SUCCESS fills its panel from the strings SetupProxy sends after a bind reply. The
 * system, invitation and exchange show cases do nothing while their field is already set, so
 * repeated show notes do not stack copies.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 邮箱绑定界面
/// </summary>
public class SetupMediator : Mediator
{
    public new static string NAME = "SetupMediator";


    SetupPanel _setupPanel;
    BindMailPanel _bindMailPanel;
    MailBindedPanel _mailBindedPanel;
    BindMailSuccessPanel _bindMailSuccessPanel;
    PsdSendPanel _psdSendPanel;
    SystemSetingPanel m_SystemSetingPanel;
    /// <summary>
    /// The invitation panel and the exchange panel come from the same prefab, and separate fields
    /// let each one be opened and hidden on its own.
    /// </summary>
    ExchangCodePanel m_ExchangeCodePanel;
    ExchangCodePanel m_RewardCodePanel;
    public SetupMediator()
        : base(NAME)
    {
    }

    /// <summary>
    /// Only the notes listed here reach HandleNotification, so a new case below also needs its note
    /// added to this list.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();
        interests.Add(SetupNotes.SETUP_SHOW);
        interests.Add(SetupNotes.SETUP_HIDE);
        interests.Add(SetupNotes.SHOW_BIND_MAIL);
        interests.Add(SetupNotes.HIDE_BIND_MAIL);
        interests.Add(SetupNotes.BIND_MAIL_ERROR);
        interests.Add(SetupNotes.SHOW_BIND_MAIL_SUCCESS);
        interests.Add(SetupNotes.HIDE_BIND_MAIL_SUCCESS);
        interests.Add(SetupNotes.SHOW_SYSTEM_SETING);
        interests.Add(SetupNotes.HIDE_SYSTEM_SETING);
        interests.Add(SetupNotes.SHOW_INVITATION_CODE);
        interests.Add(SetupNotes.HIDE_INVITATION_CODE);
        interests.Add(SetupNotes.SHOW_EXCHANGE_CODE);
        interests.Add(SetupNotes.HIDE_EXCHANGE_CODE);


        return interests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SetupNotes.SETUP_SHOW:
                UnityEngine.GameObject go = Pool.GetUI("GUI_SetupPanel");
                _setupPanel = go.GetComponent<SetupPanel>();
                break;
            case SetupNotes.SETUP_HIDE:
                Pool.Recycle(_setupPanel.gameObject);
                _setupPanel = null;
                break;
            case SetupNotes.SHOW_BIND_MAIL:
                Log.Debug(AccountManager.instance.account.mail);
                // A null or empty mail means the account is unbound, so the input panel opens.
                // Otherwise the panel showing the bound mail opens, and each panel is kept in its
                // own field.
                if (string.IsNullOrEmpty(AccountManager.instance.account.mail))
                {
                    go = Pool.GetUI("GUI_BindMail");
                    _bindMailPanel = go.GetComponent<BindMailPanel>();
                }
                else
                {
                    go = Pool.GetUI("GUI_MailBindedPanel");
                    _mailBindedPanel = go.GetComponent<MailBindedPanel>();
                }
                break;
            case SetupNotes.BIND_MAIL_ERROR:
                // SetupProxy sends this when the bind reply code is nonzero. Only a hint is shown,
                // and the input panel stays open for another try.
                Hint.Show(OTManager.Get("please_input_correct_mail"));
                break;
            case SetupNotes.HIDE_BIND_MAIL:
                // Either mail panel may be the open one, so both are checked. BindMailSuccessPanel
                // also sends this note right after hiding itself.
                if (_bindMailPanel != null)
                {
                    Pool.Recycle(_bindMailPanel.gameObject);
                    _bindMailPanel = null;
                }
                if (_mailBindedPanel != null)
                {
                    Pool.Recycle(_mailBindedPanel.gameObject);
                    _mailBindedPanel = null;
                }
                break;
            case SetupNotes.SHOW_BIND_MAIL_SUCCESS:
                go = Pool.GetUI("GUI_BindMailSuccess");
                _bindMailSuccessPanel = go.GetComponent<BindMailSuccessPanel>();
                // The body is SetupProxy's array of mail, user id and password, which is the same
                // order SetContent takes. An array with fewer than three entries would throw here.
                string[] content = notification.Body as string[];
                _bindMailSuccessPanel.SetContent(content[0], content[1], content[2]);
                break;
            case SetupNotes.HIDE_BIND_MAIL_SUCCESS:
                Pool.Recycle(_bindMailSuccessPanel.gameObject);
                _bindMailSuccessPanel = null;
                break;
            case SetupNotes.SHOW_SYSTEM_SETING:
                if ( m_SystemSetingPanel == null)
                {
                    go = Pool.GetUI("GUI_SystemSetingPanel");
                    m_SystemSetingPanel = go.GetComponent<SystemSetingPanel>();

                }
                break;
            case SetupNotes.HIDE_SYSTEM_SETING:
                if (m_SystemSetingPanel != null)
                {
                    
                    Pool.Recycle(m_SystemSetingPanel.gameObject);
                    m_SystemSetingPanel = null;
                }
                break;
            case SetupNotes.SHOW_INVITATION_CODE:
                if (m_ExchangeCodePanel == null)
                {
                    // Init stores CodeType.Invitation, which later decides the protocol id the
                    // panel sends and the hide note its Close button sends.
                    m_ExchangeCodePanel = Pool.GetUI<ExchangCodePanel>("GUI_ExchangeCodeInputPanel");
                    m_ExchangeCodePanel.Init(OTManager.Get("setup_invitation_title"), OTManager.Get("setup_invitation_default_value"), Global.CodeType.Invitation);
                }
                break;
            case SetupNotes.HIDE_INVITATION_CODE:
                if (m_ExchangeCodePanel != null)
                {
                    Pool.Recycle(m_ExchangeCodePanel.gameObject);
                    m_ExchangeCodePanel = null;
                }
                break;
            case SetupNotes.SHOW_EXCHANGE_CODE:
                if ( m_RewardCodePanel == null)
                {
                    m_RewardCodePanel = Pool.GetUI<ExchangCodePanel>("GUI_ExchangeCodeInputPanel");
                    // CodeType.Exchange makes the panel send 13106 and close through
                    // HIDE_EXCHANGE_CODE instead.
                    m_RewardCodePanel.Init(OTManager.Get("setup_exchange_title"), OTManager.Get("setup_exchange_default_value"), Global.CodeType.Exchange);
                }
                break;
            case SetupNotes.HIDE_EXCHANGE_CODE:
                if ( m_RewardCodePanel != null)
                {
                    Pool.Recycle(m_RewardCodePanel.gameObject);
                    m_RewardCodePanel = null;
                }
                break;
            default:
                break;
        }
    }
}
