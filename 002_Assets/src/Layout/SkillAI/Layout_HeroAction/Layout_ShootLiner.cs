/*
 * Adds a projectile, a from position, a distance and a flight time to the hero action settings.
 */
using UnityEngine;

public class Layout_ShootLiner : Layout_HeroAction {

	public GameObject projectile;
	
	public int fxDelay;
	
	public Vector3 from;
	
	public int distance;
	
	public int flyTime;
}
