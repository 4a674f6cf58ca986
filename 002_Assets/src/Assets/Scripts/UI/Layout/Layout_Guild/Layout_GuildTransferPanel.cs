/*
 * Transfer panel layout with a title, a close button and a Phalanx of entries.
 */
using UnityEngine;

public class Layout_GuildTransferPanel : Layout_Panel
{
	public UILabel title;
    public UIButton closeBtn;
    public Phalanx content;
}
