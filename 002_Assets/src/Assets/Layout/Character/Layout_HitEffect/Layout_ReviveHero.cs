/*
 * A hit-effect layout that adds base and per-level health integers.
 */
using UnityEngine;

public class Layout_ReviveHero : Layout_HitEffect {
	
	public int baseHealth;
	
	public int healthByLv;
}
