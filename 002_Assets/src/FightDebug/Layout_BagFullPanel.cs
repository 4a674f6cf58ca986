/*
 * Exposes only an OK and a Cancel button for other code to wire up.
 */
using UnityEngine;

public class Layout_BagFullPanel : Layout_Panel {
	//按钮
	public UIButton btnOK;
	public UIButton btnCancel;
}
