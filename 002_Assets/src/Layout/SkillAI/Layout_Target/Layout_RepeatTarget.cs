/*
 * Extends Layout_ActionTarget with a chainedNumber integer.
 */
using UnityEngine;

public class Layout_RepeatTarget : Layout_ActionTarget {
	
	public int chainedNumber;
}
