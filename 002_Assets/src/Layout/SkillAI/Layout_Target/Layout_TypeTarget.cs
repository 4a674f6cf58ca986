/*
 * Adds a list of HeroType values to the action-target settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_TypeTarget : Layout_ActionTarget {

	public List<HeroType> heroType;
}
