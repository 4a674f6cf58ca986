/*
 * Collects a mail address for binding. OK checks the text against a pattern and either sends
 * BIND_MAIL with it or reveals the hint label, and pressing the input hides that hint again.
 * Cancel sends HIDE_BIND_MAIL, and _Dispose removes the three handlers that _Init added.
 */
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using System.Text.RegularExpressions;

/// <summary>
/// 未绑定邮箱面板
/// </summary>
public class BindMailPanel : Panel
{
    public UIButton btnOK;
    public UIButton btnCancel;
    public UILabel txtAccount;
    public UIInput txtMail;
    public UILabel txtHint;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
        txtAccount.text = AccountManager.instance.account.userId.ToString();
        Pool.GetComponent<UIEventListener>(txtMail).onPress += _OnPressInputMail;
    }

    void _OnPressInputMail(UnityEngine.GameObject go, bool state)
    {
        txtHint.enabled = false;
    }

    bool _IsMail()
    {
        // For example "a.b@x-y.com" matches, while "a@b" fails because the part after @ needs a
        // dot followed by word characters.
        Regex regex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        return regex.Match(txtMail.value).Success;
    }
    void _OnClickBtnOK(UnityEngine.GameObject go)
    {
        if (_IsMail())
        {
            Facade.Instance.SendNotification(SetupNotes.BIND_MAIL, txtMail.value);
        }
        else
        {
            txtHint.enabled = true;
        }
    }
    void _OnClickBtnCancel(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }
    protected override void _Dispose()
    {        
        Pool.GetComponent<UIEventListener>(txtMail).onPress -= _OnPressInputMail;
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
    }
}
