/*
 * Exposes a close button, a drag content object and a Phalanx.
 */
using UnityEngine;

public class Layout_GuildMotifyIconPanel : Layout_Panel
{
	public UIButton btnClose;

	public GameObject dragcontent;
	
	public Phalanx phalanx;
}
