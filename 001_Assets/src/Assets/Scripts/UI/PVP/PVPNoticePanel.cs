/*
 * Confirmation panel for the PVP challenge-time purchase. _Init hooks the close and confirm
 * buttons, and _Dispose unhooks the same handlers. _Opened fills the notice from a localized
 * template. Each button only sends a PureMVC notification, so hiding the panel or buying is left
 * to whatever handles those notifications.
 */
using UnityEngine;
using PureMVC.Patterns;

public class PVPNoticePanel : Panel
{
    #region  private reference
    private Layout_PVPNoticePanel _mLayout;

    private Layout_PVPNoticePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPNoticePanel>();
            }
            return _mLayout;
        }
    }

    public UIImageButton btnClose { get { return _layout.btnClose; } }
    public UIImageButton btnEnsure { get { return _layout.btnEnsure; } }
    public UILabel txtNotice { get { return _layout.txtNotice; } } 
    #endregion

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose as Component).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnEnsure as Component).onClick += _OnBtnEnsureClick;
    }

    protected override void _Dispose()
    {
        
        // Removes exactly the handlers added in _Init, so a later _Init does not attach them a
        // second time.
        Pool.GetComponent<UIEventListener>(btnClose as Component).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnEnsure as Component).onClick -= _OnBtnEnsureClick;
    }

    protected override void _Opened()
    {
        base._Opened();
        // The two fixed strings "100" and "5" are passed as they stand as the template's
        // arguments.
        txtNotice.text = Basic.Managers.OTManager.Get("PVP_buy_challenge_time_notice", "100", "5");
    }

    void _OnBtnCloseClick(GameObject go)
    {
       PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_PVP_NOTICE_PANEL");
    }
    void _OnBtnEnsureClick(GameObject go)
    {
      PureMVC.Patterns.Facade.Instance.SendNotification("PVP_TIME_RECHARGE");
    }
}
