/*
 * Adds speed, separation and acceleration integers to the hero action settings.
 */
using UnityEngine;

public class Layout_Rush : Layout_HeroAction {

	public int fxDelay;
	
	public int speed;
	
	public int separationDistance;
	
	public int accelerateLifeTime;

	public int accelerateVaule;
}
