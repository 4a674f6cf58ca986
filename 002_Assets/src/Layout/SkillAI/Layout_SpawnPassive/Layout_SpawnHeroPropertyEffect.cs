/*
 * Holds passive ability settings that pair a HeroProperty with base and per-level values and an
 * effect.
 */
using UnityEngine;

public class Layout_SpawnHeroPropertyEffect : Layout_SpawnPassiveAbility {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public HeroProperty property;
	
	public int baseValue;
	
	public int deltaByLv;
}
