/*
 * Holds friends and message tab buttons, their sprites and the list Phalanx.
 */
using UnityEngine;

public class Layout_SocialFriendsPanel : MonoBehaviour
{
	public UIButton btnFriends;
	public UIButton btnMessage;
	

	public UISprite imgFriends;
	public UISprite imgMessage;
	public Phalanx container;
}
