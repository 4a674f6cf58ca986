/*
 * Holds hit-effect settings with a target flag and base and per-level energy.
 */
using UnityEngine;

public class Layout_AddEnergy : Layout_HitEffect {
	
	public bool affectTarget;
	
	public int baseEnergy;
	
	public int energyByLv;
}
