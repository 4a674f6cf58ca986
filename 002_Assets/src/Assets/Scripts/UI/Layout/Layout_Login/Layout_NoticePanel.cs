/*
 * Notice panel layout with a close button and a content label.
 */
using UnityEngine;

public class Layout_NoticePanel : Layout_Panel
{
	public UIButton btnClose;
	public UILabel txtContent;
}
