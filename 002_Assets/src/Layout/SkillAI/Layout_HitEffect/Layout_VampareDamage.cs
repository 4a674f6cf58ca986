/*
 * Extends Layout_Damage with base and per-level rate integers.
 */
using UnityEngine;

public class Layout_VampareDamage : Layout_Damage {
	
	public int baseRate;
	
	public int rateByLv;
}
