/*
 * Help panel that shows the lottery rules text and hides itself through a notification when
 * closed.
 */
using UnityEngine;

// The lotto's rules.
public class SuperLotteryHelpPanel : Panel
{
    /// <summary>
    /// Not cached, so every access searches for the layout component again.
    /// </summary>
    private Layout_SuperLotteryHelpPanel _layout
    {
        get { return GetComponent<Layout_SuperLotteryHelpPanel>(); }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
    }

    public void UpdateSuperLotteryHelpPanel()
    {
        // The label is cleared before the text is added, so repeated updates do not stack the
        // rules twice.
        _layout.txtHelpContext.Clear();
        _layout.txtHelpContext.Add(Basic.Managers.OTManager.Get("super_lottery_help"));
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        SendNotification(SuperLotteryNotes.HIDE_SUPER_LOTTERY_HELP_PANEL);
    }
}
