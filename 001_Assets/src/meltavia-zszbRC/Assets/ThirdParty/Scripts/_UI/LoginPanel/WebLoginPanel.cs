/*
 * Web login panel: clicking btnLogin switches GameConfig.PLATFORM to H5, invokes the callback set
 * through RegistOnClose once and clears it, then returns the panel to the pool. The click handler
 * is attached in _Init and detached in _Dispose.
 */
using UnityEngine;
using System;

public class WebLoginPanel : Panel
{

    Layout_WebLoginPanel _mLayout;
    Layout_WebLoginPanel _layout { get { if (_mLayout == null)_mLayout = GetComponent<Layout_WebLoginPanel>(); return _mLayout; } }
    public UIButton btnLogin { get { return _layout.btnLogin; } }

    private Action _OnClose;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnLogin).onClick += _OnClickBtnOK;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnLogin).onClick -= _OnClickBtnOK;
    }

    private void _OnClickBtnOK(GameObject go)
    {
        if (GameConfig.PLATFORM != SDKPlatform.H5)
            GameConfig.PLATFORM = SDKPlatform.H5;
        if (_OnClose != null)
        {
            _OnClose();
            _OnClose = null;
        }
        Pool.Recycle(gameObject);
    }

    public void RegistOnClose(Action onClose)
    {
        _OnClose = onClose;
    }
}
