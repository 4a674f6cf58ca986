/*
 * Derives from Layout_TargetAI and holds only the settings it inherits.
 */
using UnityEngine;

public class Layout_SickestTarget : Layout_TargetAI {
	 
}
