/*
 * Holds the title, sender and date labels and three sprites for one mail entry.
 */
using UnityEngine;

public class Layout_MailItem : MonoBehaviour
{
	public UILabel labelTitle;
	
	public UILabel labelSender;
	
	public UILabel labelDate;
	
	public UISprite spriteIcon;
	
	public UISprite spriteBorder;

	public UISprite spritePart;
}
