/*
 * Exposes close, world and guild buttons.
 */
using UnityEngine;

public class Layout_WorldOrGuildPanel : Layout_Panel
{
	
	public UIButton btnClose;
	
	public UIButton btnWorld;
	
	public UIButton btnGuild;
	
}
