/*
 * Adds a projectile object, a delay, an interval and a Vector3 offset to the hero action settings.
 */
using UnityEngine;

public class Layout_ShootProjectile : Layout_HeroAction {
	
	public GameObject projectile;

	public int fxDelay;

	public int interval;
	
	public Vector3 fxOffset;
}
