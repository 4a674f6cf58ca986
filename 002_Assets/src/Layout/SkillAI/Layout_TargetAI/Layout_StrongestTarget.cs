/*
 * Subclasses Layout_TargetAI and adds no fields to the two inherited ones.
 */
using UnityEngine;

public class Layout_StrongestTarget : Layout_TargetAI {
	
}
