/*
 * Lets the player reset the expedition in one of two modes. The normal and hard buttons send reset
 * requests 1 and 2 through the expedition proxy and then recycle the panel, while the close button
 * only recycles it. Button references are looked up by child name in _Init before listeners are
 * attached, so _InitReference must run first. _Dispose detaches the same three handlers.
 */
using UnityEngine;
using Basic.Managers;
using AssetRequest;
using Basic.Managers.Helper;
using PureMVC.Patterns;

public class ExpeditionResetPanel : Panel {

    private UIButton _btnClose;
    private UIButton _btnNormal;
    private UIButton _btnHard;

    public ExpeditionResetPanel(): base()
    {

    }

    public ExpeditionProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy; }
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnNormal = UIUtil.GetChildByName<UIButton>(gameObject, "btnNormal");
        _btnHard = UIUtil.GetChildByName<UIButton>(gameObject, "btnHard");
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnNormal).onClick += _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(_btnHard).onClick += _OnClickBtnHard;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        // Only returns the panel object to the pool; the click handlers stay attached until
        // _Dispose runs.
        Pool.Recycle(gameObject);
    }

    private void _OnClickBtnNormal(GameObject go)
    {
        // The reset request is sent before the panel is recycled, while the proxy lookup still
        // runs from a live panel.
        proxy.SendResetExpedition(1);
        Pool.Recycle(gameObject);
    }

    private void _OnClickBtnHard(GameObject go)
    {
        proxy.SendResetExpedition(2);
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnNormal).onClick -= _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(_btnHard).onClick -= _OnClickBtnHard;
    }
}
