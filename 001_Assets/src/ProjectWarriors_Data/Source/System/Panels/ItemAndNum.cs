using System;
using System.Collections.Generic;
using UnityEngine;

// A reward in an alert: the goods' icon and "x" its number.
public class ItemAndNum : MonoBehaviour
{
    public UISprite icon;
    public UILabel num;

    public void UpdateContent(KeyValuePair<int, int> item)
    {
        GoodsEntity goods = Array.Find(TPLManager.instance.goodstplItems, e => e.id == item.Key);
        icon.spriteName = goods != null ? goods.icon : string.Empty;
        num.text = "x" + item.Value;
    }
}
