/*
 * Subclasses Layout_ActionTarget without adding any fields.
 */
using UnityEngine;

public class Layout_TeamTarget : Layout_ActionTarget {
	
}
