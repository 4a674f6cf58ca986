/*
 * Unity asset giving the diamond cost for each elite break count.
 */
using UnityEngine;

public class EliteBreakTpl : ScriptableObject {
	public EliteBreakTplItem[] tpls;
}

[System.Serializable]
public class EliteBreakTplItem
{
    public int break_num;       //突破次数
    public int diamond;         //需要钻石
}
