/*
 * Holds hit-effect settings that name a HeroProperty with proportion and lifetime values, overlap
 * and one-turn flags, and separate effects and positions for stealer and stealeder.
 */
using UnityEngine;

public class Layout_StealHeroProperty : Layout_HitEffect {
	
	public bool canOverlap;
	
	public bool isOneTurn;
	
	public HeroProperty property;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
	
	public int baseProportion;
	
	public int proportionByLv;

	public GameObject stealerFX;
	
	public EffectPos stealerFXPos;
	
	public GameObject stealederFX;
	
	public EffectPos stealederFXPos;
}
