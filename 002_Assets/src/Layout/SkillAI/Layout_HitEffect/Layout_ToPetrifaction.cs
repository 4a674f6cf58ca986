/*
 * Holds hit-effect settings with an effect, a Vector3 HSV, and base and per-level lifetime and
 * defense.
 */
using UnityEngine;

public class Layout_ToPetrifaction : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public Vector3 HSV;
	
	public int baseLifeTime;
	
	public int deltaByLv;
	
	public int baseDefense;
	
	public int defenseByLv;
}
