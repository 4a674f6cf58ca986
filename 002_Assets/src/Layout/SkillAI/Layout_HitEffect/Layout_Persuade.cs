/*
 * Holds hit-effect settings with base and per-level lifetime and an effect with its position.
 */
using UnityEngine;

public class Layout_Persuade : Layout_HitEffect {
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
	
	public EffectPos fxPos;
	
	public GameObject fx;
}
