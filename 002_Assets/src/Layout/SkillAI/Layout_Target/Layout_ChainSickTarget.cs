/*
 * Declares the same two fields as Layout_ChainTarget, in a separate subclass.
 */
using UnityEngine;

public class Layout_ChainSickTarget : Layout_ActionTarget {

	public int chainedNumber;
	
	public bool canBack;
}
