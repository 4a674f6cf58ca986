/*
 * Holds hero action settings with effect placement flags. Layout_StandThereBurn and
 * Layout_StandThereVampire derive from it and inherit these fields.
 */
using UnityEngine;

public class Layout_StandThere : Layout_HeroAction {
	
	public bool mustApplyMaxPreferredCount;
	
	public int applyInterval;
	
	public int hitDelay;
	
	public int fxDelay;
	
	public GameObject fx;
	
	public bool fxOnTarget;
	
	public Vector3 fxOffset;

	public bool isFxFollowTargetHero;
	
	public bool isFxCreateBySelfPos;
}
