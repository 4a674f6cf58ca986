/*
 * Extends Layout_Damage with a base and per-level rate and a useMaxHealth flag.
 */
using UnityEngine;

public class Layout_RushDamage : Layout_Damage {

	public int baseRate;
	
	public int rateDesByLv;
	
	public bool useMaxHealth;
}
