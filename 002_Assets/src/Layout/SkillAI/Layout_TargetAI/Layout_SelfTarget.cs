/*
 * Subclasses Layout_TargetAI and declares nothing further of its own.
 */
using UnityEngine;

public class Layout_SelfTarget : Layout_TargetAI {

}
