/*
 * ScriptableObject asset holding the shop goods table as ShopCommodity rows.
 */
using UnityEngine;

public class ShopCommodityTpl : ScriptableObject
{
    public ShopCommodity[] tpls;
}
