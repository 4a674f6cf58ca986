/*
 * Holds passive settings with only a HeroPropertyData list beyond the inherited fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_SpawnMultiHeroPropertyEffect : Layout_SpawnPassiveAbility {
	
	public List<HeroPropertyData> propertyData;
}
