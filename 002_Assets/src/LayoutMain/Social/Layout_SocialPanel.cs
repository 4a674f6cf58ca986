/*
 * Exposes friends, invite, Facebook bind and close buttons, tab sprites, and the friends and
 * invite sub-panel objects.
 */
using UnityEngine;

public class Layout_SocialPanel : Layout_Panel
{
	public UIButton btnFriends;
	public UIButton btnInvite;
	public UIButton btnFacebookBind;
	public UIButton btnClose;

	public UISprite imgFriends;
	public UISprite imgInvite;

	public GameObject friendsPanel;
	public GameObject invitePanel;
}
