/*
 * Extends Layout_Damage with an isInversely flag and base and per-level magnify.
 */
using UnityEngine;

public class Layout_DamageByHealth : Layout_Damage {
	
	public bool isInversely;
	
	public int baseMagnify;
	
	public int magnifyByLv;
}
