/*
 * Activity details panel layout with a title, a time display and parent, an entry count, and lists
 * of level buttons and difficulty labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_ActivityDetailsPanel : Layout_Panel
{
	public UILabel txtTile;

	public GameObject goTimeParent;

	public List<UIButton> btnLevel;

	public List<UILabel> txtDifficulty;

	public UILabel txtTime;

	public UILabel txtEnterCount;

	public Layout_ActivityDetailsPanel()
	{
	}
}
