/*
 * Exposes only the notice text label of this Layout_Panel.
 */
using UnityEngine;

public class Layout_PVPBuyNoticePanel : Layout_Panel {
	
	public UILabel txtNotice;
}
