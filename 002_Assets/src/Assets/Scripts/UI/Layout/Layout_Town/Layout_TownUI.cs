/*
 * Town screen layout extending Layout_TownUIBase with extra show sprites, flash card, right bar
 * and chat buttons, a hide button and a right-side root.
 */
using UnityEngine;

public class Layout_TownUI : Layout_TownUIBase 
{
	public UISprite showSignIn;

	public UIButton 	btnFlashCard;
	public UIButton		btnShowRightTownBar;
    public UISprite activityShow;
    public UISprite flashCardShow;
    public GameObject hideButton;
	public UISprite downGift;
    public UIButton btnChat;
    public UISprite mainShow;
	
	public GameObject goRight;
}
