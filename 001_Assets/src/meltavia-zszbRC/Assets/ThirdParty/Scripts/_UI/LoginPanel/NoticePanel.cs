/*
 * Shows the login notice text held by LoginProxy in txtContent when UpdateNoticePanel is called.
 * The close button does not recycle the panel itself but sends the HIDE_LOGIN_NOTICE notification
 * and leaves hiding to whatever handles it. The click handler is attached in _Init and detached in
 * _Dispose.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 供登陆界面点击用户须知和隐私政策使用
/// </summary>
public class NoticePanel : Panel
{
    private Layout_NoticePanel _mLayout;

    private Layout_NoticePanel _layout { get { if (_mLayout == null)_mLayout = GetComponent<Layout_NoticePanel>(); return _mLayout; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UILabel txtContent { get { return _layout.txtContent; } }

    /// <summary>
    /// Retrieved from the facade on every read rather than cached.
    /// </summary>
    public LoginProxy proxy {
	    get { return Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy; }
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_LOGIN_NOTICE");
    }

    public void UpdateNoticePanel()
    {
        txtContent.text = proxy.notice;
    }
}
