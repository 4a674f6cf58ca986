/*
 * Web login panel layout exposing one login button.
 */
using UnityEngine;

public class Layout_WebLoginPanel : Layout_Panel
{
	public UIButton btnLogin;
}
