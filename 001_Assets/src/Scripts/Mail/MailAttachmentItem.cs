/*
 * Draws one mail attachment slot: an icon, a quality-coloured frame, an optional part sprite and a
 * count. It opens an item info panel when clicked. UpdateContent stores the looked-up GoodsEntity,
 * which the click handler needs before it does anything.
 */
using UnityEngine;
using System;

public class MailAttachmentItem : MonoBehaviour 
{
    private Layout_MailAttachmentItem _mLayout;

    public UISprite foreGroundSprite { get { return _layout.foreGroundSprite; } }
    public UISprite attachmentIconSprite { get { return _layout.attachmentIconSprite; } }
    public UILabel numLabel { get { return _layout.numLabel; } }
    public UISprite spritePart { get { return _layout.spritePart; } }

    private GoodsEntity itemInfo;

    private Layout_MailAttachmentItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailAttachmentItem>();
            }

            return _mLayout;
        }
    }

    public void UpdateContent(NetProtocol.Mail_attach_items attachment, string preNumStr = "")
    {
        GoodsEntity itemInfo = ItemManager.instance.GetGoodsEntity(attachment.tplId);
        this.itemInfo = itemInfo;
        // Items with a part use the chip sprite helper; others get a sliced icon over the BG01
        // frame tinted by quality.
        if (!string.IsNullOrEmpty(itemInfo.part))
        {
            UIUtil.SetChipSprite(attachmentIconSprite, foreGroundSprite, itemInfo.icon, itemInfo.quality);
        }
        else
        {
            attachmentIconSprite.type = UISprite.Type.Sliced;
            foreGroundSprite.spriteName = "BG01";
            attachmentIconSprite.spriteName = itemInfo.icon;
            foreGroundSprite.color = ItemManager.instance.GetGradeColor(itemInfo.quality);
        }

        // spritePart is optional in the layout, so it is only set when present.
        if (spritePart != null)
        {
            spritePart.spriteName = itemInfo.part;
        }

        // The prefix goes in front of the number, e.g. "X" and a count of 500 show X500.
        numLabel.text = preNumStr + attachment.count;
    }

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickItem;
    }

    private void _OnClickItem(GameObject go)
    {
        // itemInfo stays null until UpdateContent has run, so clicks before that do nothing.
        if(itemInfo != null)
            Pool.GetComponent<WipeRewardInfo>(Pool.Get("GUI_WipeRewardItemInfoPanel", Scene.Instance.uiLayer2D, null)).UpdateWipeRewardInfo(itemInfo);
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickItem;
    }
}
