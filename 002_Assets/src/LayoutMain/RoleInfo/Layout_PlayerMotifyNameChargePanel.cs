/*
 * Exposes a charge notice label with OK and close buttons.
 */
using UnityEngine;

public class Layout_PlayerMotifyNameChargePanel : Layout_Panel {
	
	public UILabel txtChargeNotice;
	
	public UIButton btnOk;
	
	public UIButton btnClose;
	
}
