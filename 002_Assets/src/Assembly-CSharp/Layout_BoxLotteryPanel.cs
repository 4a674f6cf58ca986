/*
 * Box lottery panel layout that exposes only spacing, padding and scale values.
 */
using UnityEngine;

public class Layout_BoxLotteryPanel : Layout_Panel
{
	public int spacing;

	public int padding;

	public float scale;

	public Layout_BoxLotteryPanel()
	{
	}
}
