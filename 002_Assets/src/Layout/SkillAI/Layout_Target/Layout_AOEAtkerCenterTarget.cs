/*
 * Extends Layout_ActionTarget with one radius integer.
 */
using UnityEngine;

public class Layout_AOEAtkerCenterTarget : Layout_ActionTarget {
	
	public int radius;
}
