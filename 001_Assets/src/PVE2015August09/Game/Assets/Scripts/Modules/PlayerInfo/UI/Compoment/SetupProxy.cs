/*
 * Sends the mail-binding, password-recovery and invitation-code requests, and turns the matching
 * server replies into SetupNotes notifications and hints. OnRegister attaches one listener per
 * protocol id, and OnRemove detaches the same four, so the listeners live as long as the proxy
 * stays registered. Each reply handler receives the error code first, and zero means success. On a
 * nonzero code, only the bind reply sends a notification, BIND_MAIL_ERROR.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;

/// <summary>
/// 绑定邮件代理
/// </summary>
public class SetupProxy : Proxy
{
    public new static string NAME = "SetupProxy";
    public SetupProxy()
         : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>(11001, _OnBackPsdComplete);
        ProtocolManager.AddListener<PtAction<NetProtocol.BindMailDown>>(11000, _OnBindMailComplete);
        ProtocolManager.AddListener<PtAction>(25000, _OnInvitationCodeDown);
        ProtocolManager.AddListener<PtAction>(13106, _OnRewardCodeDown);
    }

    void _OnRewardCodeDown(int errCode)
    {
        if (errCode == 0)
        {
            SendNotification(SetupNotes.HIDE_EXCHANGE_CODE);
            Hint.Show(OTManager.Get("setup_exchange_success"));
        }
    }

    void _OnInvitationCodeDown(int errCode)
    {
        UnityEngine.Debug.Log(errCode);
        if (errCode == 0)
        {
            SendNotification(SetupNotes.HIDE_INVITATION_CODE);
            Hint.Show(OTManager.Get("invitation_code_suc"));
        }
    }

    void _OnBackPsdComplete(int obj)
    {
        if (obj == 0)//成功找回密码
        {
            SendNotification("SHOW_PSD_SEND");
        }
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction>(11001, _OnBackPsdComplete);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.BindMailDown>>(11000, _OnBindMailComplete);
        ProtocolManager.RemoveListener<PtAction>(25000, _OnInvitationCodeDown);
        ProtocolManager.RemoveListener<PtAction>(13106, _OnRewardCodeDown);
    }

    /// <summary>
    /// 绑定邮箱返回
    /// </summary>
    void _OnBindMailComplete(int obj, NetProtocol.BindMailDown down = null)
    {
        if (obj == 0)//成功绑定
        {
            // On success the account is updated with a new Account that keeps the device UDID and
            // takes the server's user id and mail. A later SHOW_BIND_MAIL then finds a non-empty
            // mail and opens the bound panel.
            AccountManager.instance.Update(new Account() { udid = AccountManager.instance.UDID, userId = down.userId, mail = down.mail });
            // The array order of mail, user id and password must match what the mediator passes to
            // BindMailSuccessPanel.SetContent.
            SendNotification(SetupNotes.SHOW_BIND_MAIL_SUCCESS, new string[] { down.mail, down.userId.ToString(), down.psd });
        }
        else
        {
            SendNotification(SetupNotes.BIND_MAIL_ERROR);
        }
    }
    /// <summary>
    /// 绑定邮箱
    /// </summary>
    /// <param name="mail"></param>
    public void BindMail(string mail)
    {
        // The request carries the current game server's number alongside the mail. The reply
        // arrives on the same id, 11000, in _OnBindMailComplete.
        ProtocolManager.instance.SendMessage(11000, new NetProtocol.BindMailUp() { sn = AccountManager.instance.gameServer.serverNo, mail = mail });
    }
    /// <summary>
    /// 忘记密码
    /// </summary>
    public void BackPsd()
    {
        ProtocolManager.instance.SendMessage(11001, new NetProtocol.InGameBackPsdByMailUp() { sn = AccountManager.instance.gameServer.serverNo, mail = AccountManager.instance.account.mail });
    }
    /// <summary>
    /// 激活码
    /// </summary>
    public void SendInvitationCode(string invitationCode)
    {
        ProtocolManager.instance.SendMessage(25000, new NetProtocol.InvitationCodeUp() { code = invitationCode });
    }
}
