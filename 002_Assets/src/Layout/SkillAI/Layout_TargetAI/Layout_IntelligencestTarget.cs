/*
 * Subclasses Layout_TargetAI and adds no fields beyond the inherited ones.
 */
using UnityEngine;

public class Layout_IntelligencestTarget : Layout_TargetAI {

}
