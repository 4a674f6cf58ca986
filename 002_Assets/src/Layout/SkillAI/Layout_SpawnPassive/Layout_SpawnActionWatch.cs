/*
 * Holds passive ability settings with a SkillPos to watch and a maxCount.
 */
using UnityEngine;

public class Layout_SpawnActionWatch : Layout_SpawnPassiveAbility {
	
	public SkillPos watchAction;
	
	public int maxCount;
	
}
