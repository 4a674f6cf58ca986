/*
 * Holds hit-effect settings with an armor effect, base and per-level armor and lifetime, and a
 * trigger-on-die flag.
 */
using UnityEngine;

public class Layout_CreateArmor : Layout_HitEffect {
	
	public bool isTriggerOnDie;
	
	public EffectPos fxPos;
	
	public GameObject armorFX;
	
	public int baseArmor;
	
	public int armorByLv;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
}
