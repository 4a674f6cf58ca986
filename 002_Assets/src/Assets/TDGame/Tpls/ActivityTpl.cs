/*
 * Unity asset of activity definitions: start and end time arrays, a byte choosing how rewards
 * display, reward tiers ordered by completion, and text descriptions.
 */
using UnityEngine;

/// <summary>
/// 活动相关的配置表加载类
/// </summary>
public class ActivityTpl : ScriptableObject {
    public Activity[] tpls;
}

[System.Serializable]
public class Activity
{
    public int activityId;                 //活动ID（这个ID如果需要改变，服务端相应活动处理的ID需要一起改变）
    public string activityName;            //活动名字
    public int[] startTime;
    public int[] endTime;                  //结束时间（当，时，分，秒）
    public byte rewardsType;               //奖励项是否相同（0--是，1--否，如果相同则只显示第一个）
    public NewActivityRewardSpec[] rewards;          //团队副本完成度奖励的列表（从低到高依次排序）
    public string activityDesc;            //活动简介
    public string conditionDesc;           //达成条件描述
    public string progressDesc;            //进度描述
    public string rewardsDesc;             //奖励物品
}

/// <summary>
/// One reward tier: a progress value paired with goods id and count entries.
/// </summary>
[System.Serializable]
public class NewActivityRewardSpec
{
    public int progress;        //完成度
    public GoodsSpec[] items; 
}
