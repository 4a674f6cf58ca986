/*
 * Extends Layout_ActionTarget with a target number and a float maxDistance.
 */
using UnityEngine;

public class Layout_EjectionTarget : Layout_ActionTarget {

	public int ejectionTargetNumber;
	
	public float maxDistance;
}
