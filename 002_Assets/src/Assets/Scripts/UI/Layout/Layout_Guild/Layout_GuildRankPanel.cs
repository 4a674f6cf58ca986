/*
 * Rank panel layout: an AsynPhalanx list, close button, self-rank object and an integer
 * MAX_RANK_NUM set in the inspector.
 */
using UnityEngine;

public class Layout_GuildRankPanel : Layout_Panel
{
    public int MAX_RANK_NUM;

    public AsynPhalanx constent;
    public UIButton closeBtn;
    public GameObject selfRank; 
}
