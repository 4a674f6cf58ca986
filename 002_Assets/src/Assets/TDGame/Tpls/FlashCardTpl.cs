/*
 * Unity asset of flash cards with price, text, background and effect names, a func string, an
 * idAfterBuy card id, and goods id and count rewards.
 */
using UnityEngine;

public class FlashCardTpl : ScriptableObject {

    public FlashCardTplItem[] tpls;
}

[System.Serializable]
public class FlashCardTplItem
{
    public int id;
    public int idAfterBuy;
    public string desc;
    public string name;
    public string func;
    public string bgId;                 //背景图片的icon
    public string fxName;               //闪卡特效的名字
    public string iconId;               //展示奖励的iconid
    public GoodsReward[] reward;
    public int price;
}

[System.Serializable]
public class GoodsReward
{
    public int goodsId;
    public int num;
}
