/*
 * Extends the action-target settings with one serialized integer named distance.
 */
using UnityEngine;

public class Layout_DistanceTarget : Layout_ActionTarget {
	
	public int distance;
}
