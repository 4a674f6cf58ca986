/*
 * Shows the bound account's user id and mail, filled once in _Init from AccountManager. OK sends
 * HIDE_BIND_MAIL, the recovery button sends BACK_PSD, and _Dispose removes both handlers.
 */
using PureMVC.Patterns;

/// <summary>
/// 已绑定邮件面板
/// </summary>
public class MailBindedPanel : Panel
{
    public UILabel txtAccount;
    public UILabel txtMail;
    public UIButton btnBackPsd;
    public UIButton btnOK;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBackPsd).onClick += _OnClickBtnBackPsd;
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        txtAccount.text = AccountManager.instance.account.userId.ToString();
        // This panel opens only when SHOW_BIND_MAIL found a non-empty mail, so mail is expected to
        // be set here.
        txtMail.text = AccountManager.instance.account.mail.ToString();
    }
    void _OnClickBtnOK(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }
    void _OnClickBtnBackPsd(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.BACK_PSD);
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnBackPsd).onClick -= _OnClickBtnBackPsd;
    }
}
