/*
 * Holds hit-effect settings with a lifetime, an effect, and hideHero and ignoreMiss flags.
 */
using UnityEngine;

public class Layout_Stun : Layout_HitEffect {
	
	public bool hideHero;
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public int baseLifeTime;
	
	public int deltaByLv;
	
	public bool ignoreMiss;
}
