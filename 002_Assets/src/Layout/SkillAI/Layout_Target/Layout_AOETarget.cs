/*
 * Holds action-target settings that add only a radius integer.
 */
using UnityEngine;

public class Layout_AOETarget : Layout_ActionTarget {
	
	public int radius;
}
