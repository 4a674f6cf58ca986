/*
 * Exposes flash card and Holly tab buttons with their sprites, a close button, and each tab's
 * content object.
 */
using UnityEngine;

public class Layout_HollySkillPanel : Layout_Panel {
	public UIButton btnFlashCard;
	public UISprite imgFlashCard;

	public UIButton btnHolly;
	public UISprite imgHolly;

	public UIButton btnClose;

	public GameObject FlashCard;
	public GameObject Holly;
}
