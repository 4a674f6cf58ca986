/*
 * Holds hero action settings with its own canForceQuit flag, kept apart from the inherited
 * forceQuit, plus effect and suppress values.
 */
using UnityEngine;

public class Layout_Suppress : Layout_HeroAction {

	public bool canForceQuit;
	
	public int applyInterval;
	
	public int hitDelay;
	
	public int fxDelay;
	
	public GameObject fx;
	
	public bool fxOnTarget;
	
	public Vector3 fxOffset;
	
	public int suppressDistance;
	
	public int suppressDamageRate;
}
