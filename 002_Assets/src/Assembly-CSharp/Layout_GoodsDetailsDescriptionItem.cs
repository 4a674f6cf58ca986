/*
 * Layout of a goods detail item: an icon, a name label, a PhalanxBox and a label shown when empty.
 */
using UnityEngine;

public class Layout_GoodsDetailsDescriptionItem : MonoBehaviour
{
	public UISprite iconSprite;

	public UILabel nameLabel;

	public PhalanxBox ph;

	public UILabel labelEmpty;

	public Layout_GoodsDetailsDescriptionItem()
	{
	}
}
