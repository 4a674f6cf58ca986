/*
 * Displays one backpack goods entry as a clickable slot and turns pointer input into PureMVC
 * notifications. Assigning data, or calling Replace, routes to Attach, which fills the count label
 * and the icon sprites from the goods and from ItemManager's entity table. Start subscribes the
 * click and hover handlers on the listener obtained through Pool.GetComponent, and OnDestroy
 * removes the same handlers, so the two must stay paired. Hovering shows or hides the preview
 * panel. Clicking hides it and, when a goods is attached, plays a scale tween and reports the
 * click.
 */
using System;

using UnityEngine;

using Math = System.Math;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BackPackItemSlot : ItemSlot, IAsynPhalanxItem<ItemGoods>
{
    #region inspector
    private Layout_BackPackItemSlot _mLayout;
    /// <summary>
    /// Resolved on first use and then cached, so every inspector property below reads from the same
    /// Layout_BackPackItemSlot component.
    /// </summary>
    private Layout_BackPackItemSlot _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_BackPackItemSlot>();
            return _mLayout;
        }
    }

    public UILabel txtLabel
    {
        get { return _layout.txtLabel; }
    }

    public float scale
    {
        get { return _layout.scale; }
    }

    public float delay
    {
        get { return _layout.delay; }
    }

    public float time
    {
        get { return _layout.time; }
    }

    public EaseType easeType
    {
        get { return _layout.easeType; }
    }
    #endregion

    #region IAsynPhalanxItem<ItemGoods>
    private ItemGoods _item;
    public ItemGoods data
    {
        get { return _item; }
        // Replace runs on every non-null assignment, even when the same goods is assigned again,
        // so the display refreshes each time. A null assignment clears _item but does not call
        // Replace, so the old icon and label stay as they were.
        set
        {
            if ((ItemGoods)value != _item)
                _item = value;
            if (_item != null)
                this.Replace(_item);
        }
    }
    public override ItemGoods observedItem
    { 
        get { return _item; } 
    }
    #endregion

    public override void Replace(ItemGoods item)
    {
        Attach(item);
    }

    public void Start()
    {
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick += OnClickGoods;
        Pool.GetComponent<UIEventListener>(base.gameObject).onHover += OnHoverGoods;
    }

    private void Attach(ItemGoods item)
    {
        if (item != null)
        {
            _item = item;
            txtLabel.text = _item.num.ToString();
            // Goods whose entity has a part use the chip sprite helper. Others get a sliced icon
            // on the BG01 background, tinted with the grade color for the entity's quality.
            if (!string.IsNullOrEmpty(_item.goodsEntity.part))
            {
                UIUtil.SetChipSprite(imgIcon, imgBG, ItemManager.instance.GetGoodsEntity(item.goodsId).icon,
                    ItemManager.instance.GetGoodsEntity(item.goodsId).quality);
            }
            else
            {
                imgIcon.type = UISprite.Type.Sliced;
                imgBG.spriteName = "BG01";
                imgIcon.spriteName = ItemManager.instance.GetGoodsEntity(item.goodsId).icon;
                imgBG.color = ItemManager.instance.GetGradeColor(_item.goodsEntity.quality);
            }
            imgPart.spriteName = _item.goodsEntity.part;
        }
        else
        {
            _item = null;
            txtLabel.text = string.Empty;
            imgIcon.spriteName = string.Empty;
            imgBG.gameObject.SetActive(false);
        }
    }

    private void OnClickGoods(GameObject go)
    {
        // The hide notification is sent before the null check, so even an empty slot closes an
        // open preview. Only a filled slot bounces and reports BACKPACK_CLICKED_SLOT with its
        // goods.
        Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL", _item);
        Audio.PlayClickOk();
        if (observedItem != null)
        {
            iTweenExtensions.ScaleFrom(base.gameObject, Vector3.one * scale, time, delay, easeType);
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", _item);
        }
    }

    private void OnHoverGoods(GameObject go, bool state)
    {
        if (state)
        {
            Facade.Instance.SendNotification("BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL", _item);
        }
        else
        {
            Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL", _item);
        }
    }

    public void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick -= OnClickGoods;
        Pool.GetComponent<UIEventListener>(base.gameObject).onHover -= OnHoverGoods;
    }
}
