/*
 * Shows the money reward for the expedition level that is currently selected, and asks for its own
 * hiding by notification when the mask is clicked. The layout component is looked up on first use
 * and then cached. UpdateExpeditionRewardPanel indexes the proxy's levelRewardMoney with
 * currentSelectReward, so that index must be in range before it is called.
 */
using UnityEngine;
using Basic.Managers.Helper;
using PureMVC.Patterns;

public class ExpeditionRewardPanel : Panel {

    private Layout_ExpeditionRewardPanel _mLayout;

    public ExpeditionRewardPanel()
        : base()
    {

    }

    private Layout_ExpeditionRewardPanel _layout {
        get {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionRewardPanel>();
            }
            return _mLayout;
        }
    }

    public ExpeditionProxy proxy {
        get { return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy; }
    }

    public UILabel txtRewardMoney {
        get { return _layout.txtRewardMoney; }
    }

    protected override void _Init()
    {
        // The handler added here is removed again in _Dispose, so repeated init and dispose cycles
        // never stack handlers on the mask.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    void _OnMaskClick(GameObject go)
    {
        Facade.Instance.SendNotification(NotificationUtil.HIDE_EXPEDITION_REWARD_PANEL);
    }

    public void UpdateExpeditionRewardPanel() {
        txtRewardMoney.text = proxy.getExpeditionDataDown.levelRewardMoney[proxy.currentSelectReward].ToString();
    }
}
