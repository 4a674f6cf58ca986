/*
 * Extends Layout_ActionTarget with a single count integer.
 */
using UnityEngine;

public class Layout_CountTarget : Layout_ActionTarget {
	
	public int count;
}
