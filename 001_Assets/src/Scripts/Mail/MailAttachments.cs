/*
 * Lays out a mail's attachments in two blocks. Money items go in a single-column list with an X
 * before each count, and every other item goes in one row below it. UpdateContent runs its steps
 * in a fixed order, because placing the row and resizing the background both read the money count
 * that _SplitAttachments fills. Attachments whose template id has no GoodsEntity are dropped.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class MailAttachments : MonoBehaviour
{
    /// <summary>
    /// Used as a divisor for the money list, so with 1 the row count equals the number of money
    /// items.
    /// </summary>
    public const int NON_GOODS_ATTACHMENTS_COLUMNS = 1;
    public const int GOODS_ATTACHMENTS_ROWS = 1;

    private Layout_MailAttachments _mLayout;
    private List<NetProtocol.Mail_attach_items> _nonGoodsAttachments = new List<NetProtocol.Mail_attach_items>();
    private List<NetProtocol.Mail_attach_items> _goodsAttachments = new List<NetProtocol.Mail_attach_items>();

    public UISprite spriteAttachmentsBg { get { return _layout.spriteAttachmentsBg; } }
    public PhalanxBox phalanxBoxNonGoodsAttachments { get { return _layout.phalanxBoxNonGoodsAttachments; } }
    public PhalanxBox phalanxBoxGoodsAttachments { get { return _layout.phalanxBoxGoodsAttachments; } }
    public int spaceBetweenAttachments { get { return _layout.spaceBetweenAttachments; } }

    private Layout_MailAttachments _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailAttachments>();
            }

            return _mLayout;
        }
    }

    public void UpdateContent(NetProtocol.Mail_attach_items[] attachments)
    {
        _SplitAttachments(attachments);
        _UpdateNonGoodsAttachments();
        _UpdateGoodsAttachments();
        _UpdateBackground();
    }

    private void _SplitAttachments(NetProtocol.Mail_attach_items[] attachments)
    {
        // Both lists are cleared first so a reused component does not keep attachments from the
        // previous mail.
        _nonGoodsAttachments.Clear();
        _goodsAttachments.Clear();
        foreach (NetProtocol.Mail_attach_items attachment in attachments)
        {
            GoodsEntity itemInfo = ItemManager.instance.GetGoodsEntity(attachment.tplId);
            if (itemInfo != null)
            {
                if (itemInfo.type == (int)GoodEnum.MONEY)
                {
                    _nonGoodsAttachments.Add(attachment);
                }
                else
                {
                    _goodsAttachments.Add(attachment);
                }
            }
        }
    }

    private void _UpdateNonGoodsAttachments()
    {
        if (_nonGoodsAttachments.Count > 0)
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(true);
            // With one column, e.g. 3 money items give 3 rows of 1.
            phalanxBoxNonGoodsAttachments.Reset(_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS, NON_GOODS_ATTACHMENTS_COLUMNS, _nonGoodsAttachments.Count);
            for (int i = 0; i < _nonGoodsAttachments.Count; i++)
            {
                Pool.GetComponent<MailAttachmentItem>(phalanxBoxNonGoodsAttachments.items[i]).UpdateContent(_nonGoodsAttachments[i], "X");
            }
        }
        else
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(false);
        }
    }

    private void _UpdateGoodsAttachments()
    {
        if (_goodsAttachments.Count > 0)
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(true);
            // With one row the column count is the goods count, e.g. 4 goods give 1 row of 4.
            phalanxBoxGoodsAttachments.Reset(GOODS_ATTACHMENTS_ROWS, (int)Mathf.Ceil(_goodsAttachments.Count / GOODS_ATTACHMENTS_ROWS), _goodsAttachments.Count);
            for (int i = 0; i < _goodsAttachments.Count; i++)
            {
                Pool.GetComponent<MailAttachmentItem>(phalanxBoxGoodsAttachments.items[i]).UpdateContent(_goodsAttachments[i], string.Empty);
            }

            float top = 0;
            if (_nonGoodsAttachments.Count > 0)
            {
                // Places the row past the end of the money list: the list's length times its
                // per-row spacing, added to the list's own y, plus spaceBetweenAttachments. For
                // example, 3 money items, an m_Spacing.y of -60, a list y of 0 and a gap of 20
                // give a top of -160.
                top = _nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS * phalanxBoxNonGoodsAttachments.m_Spacing.y + phalanxBoxNonGoodsAttachments.transform.localPosition.y + spaceBetweenAttachments;
            }
            else
            {
                // With no money list the row takes that list's spot, offset by 10.
                top = phalanxBoxNonGoodsAttachments.transform.localPosition.y - 10;
            }
            
            phalanxBoxGoodsAttachments.transform.localPosition = new Vector3 { x = phalanxBoxGoodsAttachments.transform.localPosition.x, y = top, z = phalanxBoxGoodsAttachments.transform.localPosition.z };
        }
        else
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(false);
        }
    }

    private void _UpdateBackground()
    {
        // Grows the background by one spacing step per money item beyond the first. For example,
        // with a spacing of 60, 3 items add 120, one item adds nothing, and none reduces the
        // height by 60.
        int h = (int)((_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS - 1) * Math.Abs(phalanxBoxNonGoodsAttachments.m_Spacing.y));
        spriteAttachmentsBg.height += h;
    }
}
