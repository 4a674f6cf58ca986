/*
 * Extends Layout_Damage with a radius that defaults to 200.
 */
using UnityEngine;

public class Layout_DamageAoe : Layout_Damage {

	public int radius = 200;
}
