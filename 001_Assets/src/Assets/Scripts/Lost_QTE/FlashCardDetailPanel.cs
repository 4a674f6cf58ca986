/*
 * Shows one flash card's picture full size, taken from the flash card templates by id. A click on
 * the card closes the panel.
 */
using UnityEngine;

// 闪卡大图, 点卡关闭
public class FlashCardDetailPanel : Panel
{
    private Layout_FlashCardDetailPanel _mLayout;
    private Layout_FlashCardDetailPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardDetailPanel>();
            }
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnCard).onClick += _OnClickCard;
    }

    /// <summary>
    /// Removes exactly the handler that _Init added, so reopening the panel does not stack click
    /// handlers.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnCard).onClick -= _OnClickCard;
    }

    public void UpdateDetailFlashCard(int cardId)
    {
        // Linear search of the template array by id. With no match, the sprite is left as it was,
        // showing the previously displayed card.
        FlashCardTplItem tpl = System.Array.Find(TPLManager.instance.flashCardTplItems, x => x.id == cardId);
        UISprite card = _layout.btnCard.GetComponent<UISprite>();
        if (tpl != null && card != null)
        {
            card.spriteName = tpl.bgId;
        }
    }

    private void _OnClickCard(GameObject go)
    {
        ToClosePanel();
    }
}
