/*
 * Holds hero action settings with a second HeroAnimation field, a projectile object and integer
 * timing, speed and distance values.
 */
using UnityEngine;

public class Layout_Qigong : Layout_HeroAction {

	public HeroAnimation mPrepareAniamtion;

	public int applyInterval;

	public int fxDelay;
	
	public int flySpeed;
	
	public int maxJuqiTime;

	public GameObject projectile;

	public int distance;
	
	public int hitDelay;
}
