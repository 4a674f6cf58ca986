/*
 * Holds hit-effect settings that pair a HeroProperty with base and per-level values and lifetimes.
 * canChangeSingleToAoe is set false explicitly.
 */
using UnityEngine;

public class Layout_ChangeHeroProperty : Layout_HitEffect {
	
	public bool canOverlap;
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public HeroProperty property;
	
	public int baseValue;
	
	public int deltaByLv;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
	
	public bool canChangeSingleToAoe = false;
}
