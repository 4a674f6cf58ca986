/*
 * Holds hero action settings for approach and retrieve effects. Here isReturn and isApproachHero
 * start false, unlike in Layout_TeleportInMotion.
 */
using UnityEngine;

public class Layout_Teleport : Layout_HeroAction {
	
	public int fxDelay;
	
	public GameObject fx;
	
	public int approachTime;
	
	public int approachDistance;
	
	public GameObject approachFX;
	
	public GameObject retrieveFX;
	
	public bool isReturn;

	public bool isApproachHero;

	public float approachOffset;
}
