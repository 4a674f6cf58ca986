/*
 * A reward slot that draws a good from its GoodsEntity. Goods with a non-empty part go through
 * UIUtil.SetChipSprite and also show the part sprite. Other goods set the icon directly and tint
 * the grade sprite with ItemManager's color for their quality.
 */
using Basic.Managers;
using Config;
using System;
using UnityEngine;


public class ActivityItem : MonoBehaviour
{
    private Layout_ActivityItem _mLayout;
    private Layout_ActivityItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityItem>();
            }
            return _mLayout;
        }
    }

    public UISprite pngIcon
    {
        get
        {
            return _layout.pngIcon;
        }
    }

    public UISprite pngGrade
    {
        get
        {
            return _layout.pngGrade;
        }
    }

    public UISprite pngPart
    {
        get
        {
            return _layout.pngPart;
        }
    }

    public void UpdateActivityItem(GoodsEntity goodsEntity)
    {
        if (!String.IsNullOrEmpty(goodsEntity.part))
        {
            UIUtil.SetChipSprite(pngIcon, pngGrade, goodsEntity.icon, goodsEntity.quality);
            pngPart.gameObject.SetActive(true);
            pngPart.spriteName = goodsEntity.part;
        }
        else
        {
            // The part sprite is hidden explicitly, so a pooled slot that showed a part good
            // before does not keep the old sprite.
            pngPart.gameObject.SetActive(false);
            pngIcon.spriteName = goodsEntity.icon;
            pngGrade.color = ItemManager.instance.GetGradeColor(goodsEntity.quality);
        }
    }
}
