/*
 * Unity asset of goods definitions: name, icon, descriptions, type and subtype, sell price,
 * quality, event id and value, dungeon ids, forging materials and cost, enchanting experience and
 * equipment ids.
 */
using UnityEngine;

public class GoodsTpl : ScriptableObject
{
    public GoodsEntity[] tpls;
}

[System.Serializable]
public class GoodsEntity
{
    public int id;
    public string goods_name;
    public string icon;
    public string desc1;
    public string desc2;
    public int type;
    public int subtype;
    public int sell_price;
    public int quality;
    public int event_id;
    public int event_value;
    public string part;
    public int[] dungeon;
    public GoodsSpec[] forgingMaterials;
    public int forgingCost;
    public int enchantingExp;
    public int[] equipments;
}

[System.Serializable]
public class StrengthenMaterials
{
    public int materialId;
    public int materialNum;
}

/// <summary>
/// Goods id and count pair, also used by activity reward tiers.
/// </summary>
[System.Serializable]
public class GoodsSpec
{
    public int goodsId;
    public int num;
}
