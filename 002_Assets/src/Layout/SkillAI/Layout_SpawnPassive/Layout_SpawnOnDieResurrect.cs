/*
 * Holds passive settings with probability and health as base and per-level pairs, a delay, an
 * effect and a HeroAnimation.
 */
using UnityEngine;

public class Layout_SpawnOnDieResurrect : Layout_SpawnPassiveAbility {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public int baseProbability;
	
	public int probabilityByLv;
	
	public int baseHealth;
	
	public int HealthByLv;
	
	public int delay;
	
	public HeroAnimation spawnAnimation;
}
