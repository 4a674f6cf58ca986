/*
 * Holds the sprites and count label that draw one mail attachment entry.
 */
using UnityEngine;

public class Layout_MailAttachmentItem : MonoBehaviour
{
	public UISprite foreGroundSprite;
	
	public UISprite attachmentIconSprite;
		
	public UILabel numLabel;

	public UISprite spritePart;

}
