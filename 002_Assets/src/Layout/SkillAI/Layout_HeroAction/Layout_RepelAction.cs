/*
 * Adds an effect, timing integers and a Vector3 distance to the hero action settings.
 */
using UnityEngine;

public class Layout_RepelAction : Layout_HeroAction {

	public int applyInterval;
	
	public int fxDelay;

	public GameObject fx;
	
	public Vector3 distance;
	
	public int moveTime;

	public int waitTime;
}
