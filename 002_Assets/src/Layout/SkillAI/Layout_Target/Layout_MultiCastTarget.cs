/*
 * Extends Layout_ActionTarget with one maxTimes integer.
 */
using UnityEngine;

public class Layout_MultiCastTarget : Layout_ActionTarget {
	
	public int maxTimes;
}
