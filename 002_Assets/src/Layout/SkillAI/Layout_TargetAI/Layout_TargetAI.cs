/*
 * Holds the base for the target-AI layouts: a useLegalAI flag and a LegalTargetType.
 */
using UnityEngine;

public class Layout_TargetAI : MonoBehaviour {
	
	public bool useLegalAI;
	
	public LegalTargetType legalAI;
}
