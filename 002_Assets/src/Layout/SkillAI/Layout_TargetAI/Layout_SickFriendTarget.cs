/*
 * Subclasses Layout_TargetAI with no additional fields or methods declared.
 */
using UnityEngine;

public class Layout_SickFriendTarget : Layout_TargetAI {
	
}
