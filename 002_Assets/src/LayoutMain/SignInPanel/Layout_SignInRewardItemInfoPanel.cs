/*
 * Exposes an item's name, description and time count labels with icon, grade and part sprites.
 */
using UnityEngine;

public class Layout_SignInRewardItemInfoPanel : Layout_Panel
{
	public UILabel txtTimeCount;
	
	public UILabel txtDesdescribe;
	
	public UILabel txtItemName;

	public UISprite pngItem;

	public UISprite pngItemGrade;

	public UISprite imgPart;
}
