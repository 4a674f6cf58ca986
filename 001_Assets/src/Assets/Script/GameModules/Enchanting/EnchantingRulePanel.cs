/*
 * A popup over a mask that shows the enchanting rule text from the text table. It closes by
 * sending the hide notification. The close click is hooked in _Init and unhooked in _Dispose, so
 * handlers don't pile up when the panel is built again.
 */
using PureMVC.Patterns;
using UnityEngine;

// 附魔规则
public class EnchantingRulePanel : Panel
{
    private Layout_EnchantingRulePanel _mLayout;
    private Layout_EnchantingRulePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EnchantingRulePanel>();
            }
            return _mLayout;
        }
    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickBtnClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickBtnClose;
    }

    public void UpdateEnchantingRulePanel()
    {
        // Clears first, so repeated updates don't append the rule a second time.
        _layout.txtRule.Clear();
        _layout.txtRule.Add(OTManager.Get("enchanting_rule"));
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);
    }
}
