/*
 * The only button sends SETUP_HIDE and then SHOW_BIND_MAIL, so the setup panel is recycled before
 * the mediator picks and opens a mail panel.
 */
using Basic;
using Basic.Managers;
using PureMVC.Patterns;


/// <summary>
/// 系统面板
/// </summary>
public class SetupPanel : Panel
{
    public UIButton btnBindMail;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBindMail).onClick += _OnClickBtnBindMail;
    }

    void _OnClickBtnBindMail(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.SETUP_HIDE);
        Facade.Instance.SendNotification(SetupNotes.SHOW_BIND_MAIL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnBindMail).onClick -= _OnClickBtnBindMail;
    }
}
