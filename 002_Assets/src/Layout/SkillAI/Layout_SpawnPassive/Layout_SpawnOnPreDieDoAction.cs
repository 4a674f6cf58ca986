/*
 * Holds passive settings that reference a single Layout_HeroAction component.
 */
using UnityEngine;

public class Layout_SpawnOnPreDieDoAction : Layout_SpawnPassiveAbility {

	public Layout_HeroAction action;
}
