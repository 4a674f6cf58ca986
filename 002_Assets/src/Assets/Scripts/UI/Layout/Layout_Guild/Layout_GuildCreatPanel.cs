/*
 * Guild creation panel layout with close and create buttons and a name label.
 */
using UnityEngine;

public class Layout_GuildCreatPanel : Layout_Panel
{
    public UIButton closeBtn;
    public UIButton createGuildBtn;
    public UILabel nameLabel;
}
