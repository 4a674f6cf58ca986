/*
 * Holds hit-effect settings with base and per-level probability integers.
 */
using UnityEngine;

public class Layout_Exchange : Layout_HitEffect {
	
	public int baseProbability;
	
	public int probabilityByLv;
}
