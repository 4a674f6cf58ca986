/*
 * Player rank panel layout with a Phalanx of rows and a close button.
 */
using UnityEngine;

public class Layout_GuildPlayerRankPanel : Layout_Panel
{
    public Phalanx constent;
    public UIButton closeBtn;
}
