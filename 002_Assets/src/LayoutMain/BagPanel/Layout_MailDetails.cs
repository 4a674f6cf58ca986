/*
 * Exposes one mail's title, content, sender and read-state labels, a title background, its
 * attachments block, and Read and Close buttons.
 */
using UnityEngine;

public class Layout_MailDetails : Layout_Panel
{
	public UILabel labelTitle;
	
	public UISprite spriteTitleBg;
	
	public UILabel labelContent;
	
	public UILabel labelSender;
	
	public UILabel labelRead;
	
	public Layout_MailAttachments goAttachments;

	public UIButton buttonRead;
	
	public UIButton buttonClose;
}
