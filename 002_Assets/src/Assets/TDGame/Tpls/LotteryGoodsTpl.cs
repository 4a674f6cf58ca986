/*
 * Unity asset of lottery goods: super type and type bytes, name and description, cost type and
 * amount, goods count, refresh cooldown, and icon, goods and safety strings.
 */
using System;
using UnityEngine;

public class LotteryGoodsTpl : ScriptableObject {

    public LotteryGoodsTplItem[] tpls;
}
[System.Serializable]
public class LotteryGoodsTplItem
{
    public int id;
    public byte superType;
    public byte type;        //类型（0,1,2）
    public string name;       //名字
    public string desc;       //描述
    public byte costType;    //花费的点券类型
    public int costNum;      //花费的点券的数量
    public int goodsNum;     //物品的个数
    public int cooldown;     //刷新CD
    public string icon;
    public string goods;
    public string safety;
}
