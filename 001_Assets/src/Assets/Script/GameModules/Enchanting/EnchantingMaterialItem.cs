/*
 * Shows one material stack in the enchanting list and lets the user move units of it into or out
 * of the EnchantingProxy's pending materials. usedItemCount counts the units added from this row.
 * The label shows the stack size minus that count, and the reduce button appears only while the
 * count is above zero. Enabling or disabling the row resets the count and attaches or detaches its
 * click handlers, so a reused row starts with nothing used.
 */
using UnityEngine;
using System;
using Basic.Managers;
using Basic.Manager;
using Basic.Vo;
using Basic.Server;
using PureMVC.Patterns;

public class EnchantingMaterialItem : MonoBehaviour , IAsynPhalanxItem<ItemGoods>
{
    Layout_EnchantingMaterialItem _mLayout;
    Layout_EnchantingMaterialItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EnchantingMaterialItem>();
            }
            return _mLayout;
        }
    }

    public UISprite imgIcon
    {
        get { return _layout.imgIcon; }
    }
    public UISprite imgFrame
    {
        get { return _layout.imgFrame; }
    }
    public UISprite imgPart
    {
        get { return _layout.imgPart; }
    }

    public UILabel txtCount
    {
        get { return _layout.txtCount; }
    }
    public UIButton btnReduce
    {
        get { return _layout.btnReduce; }
    }
    public UIWidget uiWidge
    {
        get { return _layout.uiWidge; }
    }
    private int itemCount;
    private int usedItemCount;

    private ItemGoods _data;
    public ItemGoods data
    {
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdateEnchantingMaterialItem(_data);
            }
        }
        get
        {
            return _data;
        }
    }

    private EnchantingProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy;
        }
    }
    private void OnEnable()
    {
        usedItemCount = 0;
        Pool.GetComponent<UIEventListener>(btnReduce).onClick += _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnMaterialClick;
    }
    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnReduce).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnMaterialClick;
        _data = null;
    }
    private void OnDisable()
    {
        usedItemCount = 0;
        Pool.GetComponent<UIEventListener>(btnReduce).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnMaterialClick;
        _data = null;
    }
    void _OnMaterialClick(GameObject go)
    {
        // Checked before anything is spent. Once the proxy's exp (base plus pending materials)
        // reaches the equipment's total, the panel is told the exp is full and this click adds
        // nothing.
        if (proxy.currentEquipExp >= proxy.GetCurrentEquipAllEnchantingExp())
        {
            Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Exp_Full ,0});
            return;
        }
        // A row cannot add more units than its stack holds: with num = 3, the fourth click returns
        // here.
        if (usedItemCount >= _data.num)
            return;

        usedItemCount++;
        // AddMaterials raises the proxy's exp and notifies the panel, and then the row redraws its
        // own count.
        proxy.AddMaterials(_data.goodsId, _data.goodsEntity.enchantingExp,_data);
        UpdateEnchantingMaterialItem(_data);
    }
    void _OnReduceClick(GameObject go)
    {
        // Reverses one _OnMaterialClick. The button is visible only while usedItemCount is above
        // zero.
        usedItemCount--;
        proxy.SubMaterials(_data.goodsId);
        UpdateEnchantingMaterialItem(_data);
    }

    public void UpdateEnchantingMaterialItem(ItemGoods item)
    {
        _data = item;
        itemCount = _data.num;
        // Remaining count for the label: num = 5 with 2 used shows "3".
        itemCount = itemCount - usedItemCount;

        if (usedItemCount > 0)
        {
            btnReduce.gameObject.SetActive(true);
        }
        else
        {
            btnReduce.gameObject.SetActive(false);
        }

        txtCount.text = itemCount.ToString();

        // Items with a part name get chip-style sprites and a part badge. Others get a sliced icon
        // over the BG01 frame, tinted by quality.
        if (!string.IsNullOrEmpty(_data.goodsEntity.part))
        {
            UIUtil.SetChipSprite(imgIcon, imgFrame, item.goodsEntity.icon, item.goodsEntity.quality);
            imgPart.gameObject.SetActive(true);
            imgPart.spriteName = item.goodsEntity.part;
        }
        else
        {
            imgPart.gameObject.SetActive(false);
            imgIcon.spriteName = _data.goodsEntity.icon;
            imgIcon.type = UIBasicSprite.Type.Sliced;
            imgFrame.spriteName = "BG01";
            imgFrame.color = ItemManager.instance.GetGradeColor(_data.goodsEntity.quality);
        }
    }
}
