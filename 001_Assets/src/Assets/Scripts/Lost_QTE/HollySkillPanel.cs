/*
 * Two-tab panel that switches between the QTE skill page and the flash card page. _Select shows
 * one tab's content and dims the other tab's image, and each tab click also sends the notification
 * that fills that page. Closing hides this panel and sends POP_TOWNUI_STATE with Bar_DisableMenu.
 */
using UnityEngine;
using PureMVC.Patterns;

// 圣技面板: QTE技能页 (LostQtePanel) 和闪卡页 (FlashCardPanel)
public class HollySkillPanel : Panel
{
    private Layout_HollySkillPanel _mLayout;
    private Layout_HollySkillPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HollySkillPanel>();
            }
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnHolly).onClick += _OnClickHolly;
        Pool.GetComponent<UIEventListener>(_layout.btnFlashCard).onClick += _OnClickFlashCard;
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
    }

    // 打开后 (中介已拿到面板) 先显示QTE技能页
    protected override void _Inited()
    {
        // Selects the skill tab by calling its click handler directly. The handler does not use
        // its argument, so null is enough.
        _OnClickHolly(null);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnHolly).onClick -= _OnClickHolly;
        Pool.GetComponent<UIEventListener>(_layout.btnFlashCard).onClick -= _OnClickFlashCard;
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
    }

    private void _Select(bool holly)
    {
        _layout.Holly.SetActive(holly);
        _layout.FlashCard.SetActive(!holly);
        // The selected tab's image is drawn at alpha 1 and the other at 0.5.
        _layout.imgHolly.alpha = holly ? 1 : 0.5f;
        _layout.imgFlashCard.alpha = holly ? 0.5f : 1;
    }

    private void _OnClickHolly(GameObject go)
    {
        _Select(true);
        Facade.Instance.SendNotification(LostQteNotes.SHOW_LOST_QTE_PANEL);
    }

    private void _OnClickFlashCard(GameObject go)
    {
        _Select(false);
        Facade.Instance.SendNotification(LostQteNotes.SHOW_FLASH_CARD_PANEL);
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification(LostQteNotes.HIDE_HOLLY_SKILL_PANEL);
        // Sent after the hide notification, in that order.
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
    }
}
