/*
 * Exposes a description label and an icon sprite.
 */
using UnityEngine;

public class Layout_OpenLimitFunctionPanel : Layout_Panel {
	
	public UILabel txtDes;
	
	public UISprite imgIcon;
	
}
