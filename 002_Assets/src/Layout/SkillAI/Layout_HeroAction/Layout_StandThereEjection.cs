/*
 * Holds hero action settings with an EjectionType, rate, speed and delay integers, an ejection
 * object and a Vector3 offset.
 */
using UnityEngine;

public class Layout_StandThereEjection : Layout_HeroAction {
	
	public EjectionType ejectionType;
	
	public int ejectionRate;
	
	public int flySpeed;
	
	public int fxDelay;
	
	public int hitDelay;
	
	public GameObject ejection;
	
	public bool isFormAttackerToTarget;
	
	public Vector3 fxOffset;
}
