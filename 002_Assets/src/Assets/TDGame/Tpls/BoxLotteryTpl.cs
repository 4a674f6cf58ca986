/*
 * Unity asset listing box lottery prizes, where type decides whether id refers to the goods table
 * or another config table.
 */
using UnityEngine;

public class BoxLotteryTpl : ScriptableObject  {

    public BoxLotteryTplItem[] tpls;
}
[System.Serializable]
public class BoxLotteryTplItem
{
    public int id;                  //抽奖物品ID
    public byte type;               //物品ID类型：0--物品表的ID， 1--配置表的ID
    public string content;   //物品内容和数量 （如果是物品表，则填物品的数量；如果是配置表，则填0，直接解析调用服务端接口添加新英雄即可）
}
