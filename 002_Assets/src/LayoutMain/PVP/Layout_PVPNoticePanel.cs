/*
 * Exposes close and ensure image buttons and the notice text label.
 */
using UnityEngine;

public class Layout_PVPNoticePanel : Layout_Panel
{
	public UIImageButton btnClose;
	
	public UIImageButton btnEnsure;
	
	public UILabel txtNotice;
}
