/*
 * Holds hit-effect settings with a health rate, a HeroPropertyData list and lifetime values.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_HealthToHeroProperty : Layout_HitEffect {
	
	public int healthRate;
	
	public List<HeroPropertyData> propertyData;
	
	public int baseLifeTime;
	
	public int lifeTimeByLv;
}
