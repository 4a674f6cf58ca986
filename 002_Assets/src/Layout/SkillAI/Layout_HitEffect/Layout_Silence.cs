/*
 * Holds silence settings: an effect with its position and base and per-level lifetime.
 */
using UnityEngine;

public class Layout_Silence : Layout_HitEffect {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public int baseLifeTime;
	
	public int deltaByLv;
}
