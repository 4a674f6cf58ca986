/*
 * Exposes an OK button, message label, a PhalanxTeam content area, three background sprites, a
 * middle position and upper, middle and lower parts.
 */
using UnityEngine;

public class Layout_AlertPanel : Layout_Panel 
{
	//确认按钮
	public UIButton OkBtn;
	//文字内容
	public UILabel showingMessage;
	public PhalanxTeam content;

	public UISprite backgroundSprite;
	
	public UISprite borderSprite;
	
	public UISprite midBackgroundSprite;
	
	public Vector3 contentMiddlePosition;
	
	public GameObject goUpper;
	
	public GameObject goMiddle;
	
	public GameObject goLower;
}
