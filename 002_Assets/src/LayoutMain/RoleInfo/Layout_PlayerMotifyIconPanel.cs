/*
 * Exposes a close button, drag content, a list of default icon sprites and a Phalanx.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_PlayerMotifyIconPanel : Layout_Panel
{
	
	public UIButton btnClose;
	
	public GameObject dragcontent;

	public List<UISprite> defaultIcons;

	public Phalanx phalanx;
}
