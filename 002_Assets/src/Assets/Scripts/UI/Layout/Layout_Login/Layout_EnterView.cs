/*
 * Entry screen layout: enter, change-account, settings and server-select buttons, number and
 * server labels, and a logo object.
 */
using UnityEngine;

public class Layout_EnterView : Layout_Panel
{
	public UIButton btnEnter;
	public UIButton btnChangeAccount;
	public UIButton btnSetting;

	public UILabel num;
	public UILabel server;
	
	public UIButton select;
	public GameObject GoLogo;
}
