/*
 * Shows the localized expedition reward rule text. On the close button it plays the close sound
 * and then sends a hide notification. The layout component is looked up once by the _layout getter
 * and then cached.
 */
using Basic.Managers;
using UnityEngine;
using Basic.Managers.Helper;
using PureMVC.Patterns;

public class ExpeditionRewardRulePanel : Panel {

    private Layout_ExpeditionRewardRulePanel _mLayout;

    public ExpeditionRewardRulePanel()
        : base()
    {

    }

    private Layout_ExpeditionRewardRulePanel _layout {
        get {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionRewardRulePanel>();
            }
            return _mLayout;
        }
    }

    public UITextList txtRule {
        get { return _layout.txtRule; }
    }

    public UIButton btnClose {
        get { return _layout.btnClose; }
    }

    protected override void _Init()
    {
        // Appends the localized rule entry to the text list each time _Init runs.
        txtRule.Add(OTManager.Get("Expedition_expedition_reward_rule", new string[0]));
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
    }

     /// <summary>
     /// Despite its name, in this class this handler is wired only to btnClose.
     /// </summary>
     void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(NotificationUtil.HIDE_EXPEDTION_REWARD_RELE_PANEL);
    }
}
