/*
 * Splits mail attachments into separate goods and non-goods PhalanxBox lists over one background
 * sprite, with a spacing value.
 */
using UnityEngine;

public class Layout_MailAttachments : MonoBehaviour
{
	public UISprite spriteAttachmentsBg;
	
	public PhalanxBox phalanxBoxNonGoodsAttachments;
	
	public PhalanxBox phalanxBoxGoodsAttachments;
	
	public int spaceBetweenAttachments;
}
