/*
 * Panel layout with a rule text label and a close button.
 */
using UnityEngine;

public class Layout_GuildFightFulePanel : Layout_Panel
{
	public UILabel txtRule;
	public UIButton btnClose;
}
