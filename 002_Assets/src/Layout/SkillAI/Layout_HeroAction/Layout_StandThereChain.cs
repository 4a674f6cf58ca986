/*
 * Holds hero action settings with a chain object, timing integers, a direction flag and an offset.
 */
using UnityEngine;

public class Layout_StandThereChain : Layout_HeroAction {

	public int applyInterval;
	
	public int fxDelay;
	
	public int hitDelay;
	
	public bool isFromAttackerToTarget;
	
	public GameObject chain;

	public Vector3 fxOffset;
}
