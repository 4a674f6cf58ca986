/*
 * Login panel layout with Facebook and fast-login buttons, Game Center and Google Play icons, and
 * a button name label.
 */
using UnityEngine;

public class Layout_LoginForeignPanel : Layout_Panel
{
    public UIButton         btnFacebookLogin;
    public UIButton         btnFastLogin;
	public UISprite			imgGameCenterIcon;
	public UISprite			imgGooglePlayIcon;
	public UILabel 			txtButtonName;
}
