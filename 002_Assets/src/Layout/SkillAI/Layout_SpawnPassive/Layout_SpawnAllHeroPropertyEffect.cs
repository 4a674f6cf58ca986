/*
 * Like Layout_SpawnHeroPropertyEffect, but adds a LegalTargetType to the passive property
 * settings.
 */
using UnityEngine;

public class Layout_SpawnAllHeroPropertyEffect : Layout_SpawnPassiveAbility {
	
	public EffectPos fxPos;
	
	public GameObject fx;
	
	public HeroProperty property;
	
	public LegalTargetType legalTargetType;
	
	public int baseValue;
	
	public int deltaByLv;
}
