/*
 * Holds projectile settings where quantity has an int base part and a float per-level part.
 */
using UnityEngine;

public class Layout_ShootFront : Layout_HeroAction {
	
	public GameObject projectile;

	public int fxDelay;
	
	public Vector3 fxOffset;
	
	public int distance;
	
	public int baseQuantity;

	public float quantityByLv;

	public int interval;
}
