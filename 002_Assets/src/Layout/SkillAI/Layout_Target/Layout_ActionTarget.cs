/*
 * Holds the base target settings, a hit interval and a LegalTargetType, which the target layouts
 * inherit.
 */
using UnityEngine;

public class Layout_ActionTarget : MonoBehaviour {
	
	public int hitInterval;
	
	public LegalTargetType legalTargetType;
}
