/*
 * Exposes the fight record list as an AsynPhalanx and a close button.
 */
using UnityEngine;

public class Layout_PVPFightRecordPanel : Layout_Panel
{
	public AsynPhalanx phalanx;
	
	public UIButton btnClose;
}
