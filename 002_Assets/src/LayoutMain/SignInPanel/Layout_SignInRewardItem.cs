/*
 * Holds one sign-in reward's count label, VIP, item, grade, mask, background and part sprites,
 * received and can-receive objects, and an oneTimeColor.
 */
using UnityEngine;

public class Layout_SignInRewardItem : MonoBehaviour {

	public UILabel  txtItemCount;

	public UISprite pngVipLevel;

	public GameObject goIsReceive;

	public UISprite pngReawrdItem;

	public UISprite pngItemGrade;

	public UISprite pngMask;

	public UISprite pngBg;

	public UISprite imgPart;
	
	public GameObject goCanReceive;

	public Color oneTimeColor;

}
