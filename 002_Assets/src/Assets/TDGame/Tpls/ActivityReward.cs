/*
 * Unity asset listing named rewards, each reward kept as an unparsed string.
 */
using UnityEngine;

public class ActivityReward : ScriptableObject {
    public ActivityRewardItem[] tpls;
}

[System.Serializable]
public class ActivityRewardItem
{
    public string name;
    public string reward;   //由服务端底层处理
}
