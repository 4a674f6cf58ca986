/*
 * Backpack panel layout: filter buttons for all, materials, chips, consumables and equipment, two
 * close buttons, and an async list in a scroll view. It also holds background, depth offset, hover
 * color, sprite name and width settings.
 */
using UnityEngine;

public class Layout_BackpackPanel : Layout_Panel
{
	public AsynPhalanx phalanx;

	public UIButton allBtn;

	public UIButton materialsBtn;

	public UIButton chipsBtn;

	public UIButton consumableBtn;

	public UIButton equipmentBtn;

	public UIButton btnClose;

	public UIButton btnWebClose;

	public UIScrollView mainScrollView;

	public UISprite bgSprite;

	public int offsetDepth;

	public Color hoverColor;

	public string offsetSpriteName;

	public int offsetWidth;

	public Layout_BackpackPanel()
	{
	}
}
