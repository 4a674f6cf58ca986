/*
 * Adds no fields to Layout_TargetAI, keeping only useLegalAI and legalAI.
 */
using UnityEngine;

public class Layout_RandomTarget : Layout_TargetAI {

}
