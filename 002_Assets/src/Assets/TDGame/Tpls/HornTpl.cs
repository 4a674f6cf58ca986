/*
 * Unity asset of horn entries. Type decides how value is read, as a copper or diamond cost or as
 * an item id.
 */
using UnityEngine;

public class HornTpl : ScriptableObject {
    public HornList[] tpls;
}
[System.Serializable]
public class HornList
{
    public int id;               //喇叭ID
    public int type;            //类型（0--免费，1--铜钱，2--钻石）
    public int value;           //类型相应的值（如果是钻石或铜钱，则表示消耗的数量，如果是道具，则表示ID）
    public string content;      //喇叭内容
    public string desc;         //类型描述
}
