/*
 * Exposes an item's name, icon, grade sprite, description, part image, and a price group with its
 * own label for an info popup.
 */
using UnityEngine;

public class Layout_NewActivityRewardsItemInfoPanel : Layout_Panel
{
	public GameObject priceGo;
	
	public UILabel priceLabel;
	
	public UILabel txtItemName;

	public UISprite pngItemIcon;
	
	public UISprite pngItemGrade;
	
	
	public UILabel txtItemDes;

	public UISprite imgPart;
}
