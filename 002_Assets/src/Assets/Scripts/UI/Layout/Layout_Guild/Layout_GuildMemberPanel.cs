/*
 * Member list panel layout: title, auto-agree label and highlight, apply-mode, refuse-all and
 * member-and-apply buttons, close button, a PhalanxBox of rows, office title, applied flag, and
 * the scroll view with its UIPanel.
 */
using UnityEngine;

public class Layout_GuildMemberPanel : Layout_Panel
{
    public UILabel title;
	
	public UILabel autoAgreeBtnLabel;
	
	
	public UIButton applyModeBtn;
	
	public UIButton refuseAllBtn;
	
	/// <summary>
	/// 一键同意按钮上的聚光灯
	/// </summary>
	public GameObject goHoloForAutoAgreeBtn;
	
	public UIButton memberAndApplyBtn;
	
	public UILabel memberAndApplyLabel;
	
    public UIButton closeBtn;

    public PhalanxBox content;

    public UILabel officeTitle;
	
	public UISprite appliedFlagSprite;
	
	public UIScrollView scrollView;
	
	public UIPanel  panelScrollView;
}
