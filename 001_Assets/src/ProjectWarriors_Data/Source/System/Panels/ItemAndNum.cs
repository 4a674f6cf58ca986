using System.Collections.Generic;
using UnityEngine;

// A reward of an alert: the goods' icon and "x" its number.
public class ItemAndNum : MonoBehaviour
{
    public UISprite icon;
    public UILabel num;

    public void UpdateContent(KeyValuePair<int, int> goods)
    {
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(goods.Key);
        icon.spriteName = entity != null ? entity.icon : string.Empty;
        num.text = "x" + goods.Value;
    }
}
