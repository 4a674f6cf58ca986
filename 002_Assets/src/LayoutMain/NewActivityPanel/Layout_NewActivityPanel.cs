/*
 * Exposes the activity panel body, close button, menu list, details view and main scroll view.
 */
using UnityEngine;

public class Layout_NewActivityPanel : Layout_Panel
{
	public GameObject body;
	
	public UIButton closeBtn;
	
	public PhalanxBox menus;
	
	public Layout_NewActivityDetails details;
	
	public UIScrollView mainView;
}
