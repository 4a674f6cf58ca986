/*
 * Extends Layout_ActionTarget with radius and distance integers.
 */
using UnityEngine;

public class Layout_AOEFixDistanceTarget : Layout_ActionTarget {
	
	public int radius;

	public int distance;
}
