/*
 * Layout of a failure panel with a menu button and a data button.
 */
using UnityEngine;

public class Layout_CopyDotaFail : Layout_Panel
{
	public UIButton btnMenu;
	public UIButton btnData;
}
