/*
 * Exposes the rank list as an AsynPhalanx and a close button.
 */
using UnityEngine;

public class Layout_PVPRankPanel : Layout_Panel
{
	
	public UIButton btnClose;
	
	public AsynPhalanx phalanx;
}
