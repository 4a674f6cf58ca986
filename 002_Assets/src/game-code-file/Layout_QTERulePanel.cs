/*
 * Exposes a close button and the help text and title labels.
 */
using UnityEngine;

public class Layout_QTERulePanel : Layout_Panel {
	public UIButton btnClose;
	public UILabel txtHelpContext;
	public UILabel txtRuleTitle;
}
