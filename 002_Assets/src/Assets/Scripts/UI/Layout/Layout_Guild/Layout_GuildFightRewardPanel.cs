/*
 * Reward panel layout: OK button, resource label, a display interval, a light object, and star
 * sprites held both as an array and as a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildFightRewardPanel : Layout_Panel
{
	public UIButton btnOK;
	public UILabel resourcePointsLabel;
	public float showInterval;
	public UISprite[] imgStars;
	public GameObject goLight;
	
	public List<UISprite> stars;
}
