/*
 * Statistics panel layout with a close button and one phalanx for each side's heroes.
 */
using UnityEngine;

public class Layout_DotaStatistics : Layout_Panel
{	
	public UIButton btnClose;

	public Phalanx phxMyHero;
	public Phalanx phxOppHero;
}
