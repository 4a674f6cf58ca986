/*
 * A Unity asset holding the PvP reward list.
 */
using UnityEngine;

public class PvPRewardTpl : ScriptableObject
{
    public RewardItem[] rewardItemList;
}
