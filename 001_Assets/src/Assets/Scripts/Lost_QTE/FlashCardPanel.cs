/*
 * Fills the flash card page through LostQteProxy. ShowFlashCard asks the server for the shown card
 * ids and the card info. The reply path calls InitFlashCard or UpdateFlashCardPanel, which combine
 * the card's template with the proxy's getFlashCardInfoDown to choose what is visible. _cardId is
 * the state shared between those updates and the buttons: get, pray and show all act on it. After
 * a purchase, ShowFxAfterBuyCard moves it to the bought card and asks for the info again.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

// 闪卡页: 当前闪卡, 领取或购买 (36002), 祈福 (36003)
public class FlashCardPanel : MonoBehaviour
{
    private Layout_FlashCardPanel _mLayout;
    private Layout_FlashCardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// -1 until a card is shown. The get button ignores ids of 0 or below, so it does nothing
    /// before the first update.
    /// </summary>
    private int _cardId = -1;

    private LostQteProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnGetFlashCard).onClick += _OnClickGet;
        Pool.GetComponent<UIEventListener>(_layout.btnPray).onClick += _OnClickPray;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick += _OnClickHelp;
        Pool.GetComponent<UIEventListener>(_layout.btnShow).onClick += _OnClickShow;
    }

    // 打开闪卡页: 拉取闪卡信息, 回复后 INIT_FLASH_CARD_PANEL
    public void ShowFlashCard()
    {
        proxy.GetShowCardIds();
        proxy.GetFlashCardInfo();
    }

    public void InitFlashCard(int cardId)
    {
        UpdateFlashCardPanel(cardId);
    }

    public void UpdateFlashCardPanel(int cardId)
    {
        // The id is stored before the template check, so the buttons act on it even when no
        // template matched and the page kept its old text.
        _cardId = cardId;
        FlashCardTplItem tpl = proxy.GetFlashCardMsgFromTPL(cardId);
        if (tpl == null)
        {
            return;
        }
        GetFlashCardInfoDown info = proxy.getFlashCardInfoDown;
        // The card counts as owned only when the server info exists and is about this same card
        // id.
        bool owned = info != null && info.id == cardId;
        _layout.txtFlashCardName.text = tpl.name;
        _layout.txtFlashCardFunc.text = tpl.func;
        _layout.objTime.SetActive(owned);
        // Integer division rounds down and the +1 counts any part as a whole. LeftTime 90000 shows
        // 2, 86399 shows 1, and 0 shows 1.
        _layout.txtLeftTime.text = owned ? OTManager.Get("flashCardLeftTime", (info.LeftTime / 86400 + 1).ToString()) : "";
        // The permanent-use text and the diamond price appear only for a card not owned and only
        // when IsLessThanTargetDays is false, the same case in which the button says buy.
        _layout.txtUseForever.gameObject.SetActive(!owned && !proxy.IsLessThanTargetDays());
        _layout.objDiamond.SetActive(!owned && !proxy.IsLessThanTargetDays());
        _layout.txtDiamondNum.text = tpl.price.ToString();
        _layout.txtBtnGetFC.text = OTManager.Get(proxy.IsLessThanTargetDays() ? "flashCardRecv" : "flashCardBuy");
        _layout.btnGetFlashCard.gameObject.SetActive(!owned);
        // For an owned card the buy button is hidden. The pray button shows only when
        // info.isPrayed is non-zero.
        _layout.btnPray.gameObject.SetActive(owned && info.isPrayed != 0);
        UpdateFlashCardPanel();
    }

    // 显示闪卡特效
    public void UpdateFlashCardPanel()
    {
        // Only the first active Layout_FlashCardItem under this object gets its effect turned on.
        Layout_FlashCardItem item = GetComponentInChildren<Layout_FlashCardItem>();
        if (item != null && item.FlashCardFx != null)
        {
            item.FlashCardFx.SetActive(true);
        }
    }

    public void HideAllCardFX()
    {
        // Unlike the single lookup above, this turns off the effect on every active card item
        // among the children.
        foreach (Layout_FlashCardItem item in GetComponentsInChildren<Layout_FlashCardItem>())
        {
            if (item.FlashCardFx != null)
            {
                item.FlashCardFx.SetActive(false);
            }
        }
    }

    // 购买成功: 换成买后的卡, 播特效, 重新拉取信息
    public void ShowFxAfterBuyCard(int cardId)
    {
        FlashCardTplItem tpl = proxy.GetFlashCardMsgFromTPL(cardId);
        Layout_FlashCardItem item = GetComponentInChildren<Layout_FlashCardItem>();
        if (item != null && item.showBuyCardFx != null)
        {
            item.showBuyCardFx.SetActive(true);
        }
        // Card 5 with idAfterBuy 6 leaves _cardId at 6. An idAfterBuy of 0, or no template, keeps
        // 5.
        _cardId = tpl != null && tpl.idAfterBuy != 0 ? tpl.idAfterBuy : cardId;
        proxy.GetFlashCardInfo();
    }

    private void _OnClickGet(GameObject go)
    {
        if (_cardId > 0)
        {
            // The flag follows the same IsLessThanTargetDays test as the button label: 0 when the
            // label reads receive, 1 when it reads buy.
            proxy.RecvOrBuyFlashCard(_cardId, (byte)(proxy.IsLessThanTargetDays() ? 0 : 1));
        }
    }

    private void _OnClickPray(GameObject go)
    {
        proxy.SentPrayMsg(_cardId);
    }

    private void _OnClickHelp(GameObject go)
    {
        Facade.Instance.SendNotification(LostQteNotes.SHOW_HELP_PANEL, true);
    }

    private void _OnClickShow(GameObject go)
    {
        Facade.Instance.SendNotification(LostQteNotes.SHOW_DETAIL_FLASH_CARD, _cardId);
    }
}
