/*
 * Exposes the mail list as an AsynPhalanx plus Cancel and Read All buttons.
 */
using UnityEngine;


public class Layout_MailPanel : Layout_Panel {
	
	public AsynPhalanx phalanx;
	
	public UIButton btnCancel;
	
	public UIButton btnReadAll;
}
