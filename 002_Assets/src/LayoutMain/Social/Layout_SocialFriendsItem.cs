/*
 * Holds one friend row: send, request, receive-and-send and receive buttons, send and request
 * labels, an icon, txtCloser and a name label.
 */
using UnityEngine;

public class Layout_SocialFriendsItem : MonoBehaviour
{
	public UIButton btnSend;
	public UILabel txtSend;

	public UIButton btnRequest;
	public UILabel txtRequest;
	public UIButton btnReceiveAndSend;
	public UIButton btnReceive;


	public UISprite icon;
	public UILabel txtCloser;//亲密度
	public UILabel name;

}
