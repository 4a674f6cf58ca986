/*
 * Item info panel layout: name, icon, grade, description, price and part sprite.
 */
using UnityEngine;

public class Layout_WipeRewardInfo : Layout_Panel
{
	public UILabel			txtItemName;
	public UISprite			pngItemIcon;
	public UISprite			pngItemGrade;
    public UILabel          txtItemDes;
    public UILabel          txtItemPrice;
    public UISprite imgPart;
}
