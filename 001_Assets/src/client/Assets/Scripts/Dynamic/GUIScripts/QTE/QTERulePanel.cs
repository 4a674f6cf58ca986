/*
 * Shows a rule help popup whose texts depend on isFlashCard, which must be set before
 * UpdateHelpPanel. Opening hides the QTE and flash card effects, and the popup closes through
 * either the button or the mask. On close, it sends SHOW_FLASH_CARD_FX in flash card mode while a
 * HollySkillPanel is open, and disposal sends UPDATE_LOST_QTE_PANEL.
 */
using UnityEngine;
using Basic.Managers;

public class QTERulePanel : Panel
{
    private Layout_QTERulePanel _mLayout;
    private Layout_QTERulePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_QTERulePanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }                                //关闭按钮

    public UILabel txtHelpContext { get { return _layout.txtHelpContext; } }                     //文本帮助
    public UILabel txtRuleTitle { get { return _layout.txtRuleTitle; } }                         //标题
    private bool _isFlashCard;
    public bool isFlashCard { set { _isFlashCard = value; } }

    protected override void _Init()
    {
        Facade.Instance.SendNotification(Notes.HIDE_QTE_FX);
        Facade.Instance.SendNotification(Notes.HIDE_FLASH_CARD_FX);
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        // The mask is optional, so its click handler is attached and removed only when it exists.
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }
    }

    protected override void _Dispose()
    {
        Facade.Instance.SendNotification(Notes.UPDATE_LOST_QTE_PANEL);
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        // The flash card effect comes back only for flash card help and only while a
        // HollySkillPanel exists; in every case the panel then closes.
        if (_isFlashCard && UIUtil.GetPanel<HollySkillPanel>() != null)
        {
            Facade.Instance.SendNotification("SHOW_FLASH_CARD_FX");
        }

        ToClosePanel();
    }

    public void UpdateHelpPanel()
    {
        if (_isFlashCard)
        {
            txtRuleTitle.text = OTManager.Get("FlashCardRule");
            txtHelpContext.text = OTManager.Get("FlashCardRuleContext");
        }
        else
        {
            txtRuleTitle.text = OTManager.Get("LostQTERule");
            txtHelpContext.text = OTManager.Get("LostQTERuleContext");
        }
    }

}
