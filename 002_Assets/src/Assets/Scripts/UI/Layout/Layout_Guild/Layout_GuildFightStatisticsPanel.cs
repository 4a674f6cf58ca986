/*
 * Statistics panel layout with a close button and an AsynPhalanx of rows.
 */
using UnityEngine;

public class Layout_GuildFightStatisticsPanel : Layout_Panel
{
    public UIButton closeBtn;
    public AsynPhalanx content;
}
