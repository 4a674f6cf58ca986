/*
 * Holds hero action settings for a projectile, with an offset, a speed and an isTrack flag.
 */
using UnityEngine;

public class Layout_ShootBall : Layout_HeroAction {

	public int applyInterval;

	public GameObject projectile;
	
	public Vector3 fxOffset;

	public bool isTrack;
	
	public int fxDelay;

	public int flySpeed;
	
}
