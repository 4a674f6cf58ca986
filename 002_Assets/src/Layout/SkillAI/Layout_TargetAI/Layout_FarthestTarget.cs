/*
 * Subclasses Layout_TargetAI without fields, so it holds only useLegalAI and legalAI.
 */
using UnityEngine;

public class Layout_FarthestTarget : Layout_TargetAI {

}
