/*
 * Extends Layout_ActionTarget with a chained count and a canBack flag.
 */
using UnityEngine;

public class Layout_ChainTarget  : Layout_ActionTarget{

	public int chainedNumber;
	
	public bool canBack;
}
