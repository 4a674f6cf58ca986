/*
 * Exposes one content label for a purchase confirmation.
 */
using UnityEngine;

public class Layout_BuyConfirmPanel : Layout_Panel {
	public UILabel content;
}
