/*
 * Shows the account, mail and password from a successful bind. OK sends HIDE_BIND_MAIL_SUCCESS and
 * then HIDE_BIND_MAIL, so the success panel and the bind panel under it both close.
 */
using PureMVC.Patterns;

/// <summary>
/// 成功绑定邮箱
/// </summary>
public class BindMailSuccessPanel : Panel
{
    public UILabel txtAccount;
    public UILabel txtMail;
    public UILabel txtPsd;
    public UIButton btnOK;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }
    public void SetContent(string mail, string account, string psd)
    {
        txtMail.text = mail;
        txtAccount.text = account;
        txtPsd.text = psd;
    }
    void _OnClickBtnOK(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL_SUCCESS);
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }
}
