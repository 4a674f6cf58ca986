/*
 * Holds passive settings with a HeroPropertyData list and a LegalTargetType.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_SpawnMultiAllHeroPropertyEffect : Layout_SpawnPassiveAbility {
	
	public List<HeroPropertyData> propertyData;
	
	public LegalTargetType legalTargetType;
	
}
