/*
 * Exposes a close button and a UITextList for the help text.
 */
using UnityEngine;

public class Layout_SuperLotteryHelpPanel : Layout_Panel
{
	public UIButton btnClose;
	
	public UITextList txtHelpContext;
}
