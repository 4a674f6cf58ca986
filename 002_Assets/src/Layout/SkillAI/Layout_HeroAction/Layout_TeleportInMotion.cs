/*
 * Adds approach and wait delays to teleport-style settings, with isReturn and isApproachHero
 * defaulting to true. It derives from Layout_HeroAction, not Layout_Teleport.
 */
using UnityEngine;

public class Layout_TeleportInMotion : Layout_HeroAction {
	
	public int fxDelay;
	
	public GameObject fx;
	
	public int approachDelay;
	
	public int approachTime;
	
	public int approachDistance;
	
	public GameObject approachFX;
	
	public GameObject retrieveFX;
	
	public int waitDelay;
	
	public bool isReturn = true;
	
	public bool isApproachHero = true;
}
