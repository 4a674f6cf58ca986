/*
 * Exposes OK and Cancel buttons and three text labels that other code fills.
 */
using UnityEngine;

public class Layout_PhyStrengthExchangePanel : Layout_Panel {

	public UIButton btnCancel;

	public UIButton btnOK;

	public UILabel txtContent;

	public UILabel txtDiamiond;
	
	public UILabel txtpsPs;
	
}
