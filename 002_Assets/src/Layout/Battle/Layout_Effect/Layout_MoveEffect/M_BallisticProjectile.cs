/*
 * Holds move-effect settings with a nested MotionType enum and Inspector defaults for speed,
 * height, distance, rotation and ignoreOffset.
 */
using UnityEngine;

public class M_BallisticProjectile : M_MoveEffect {
	
	public enum MotionType{
		lookForward,
		Rotate
	}
	
	public M_BallisticProjectile.MotionType motionType;
	
	public int flySpeed = 300;
	
	public int flyHeight = 15;
	
	public int minDistance = 100;
	
	public float rotationSpeed = -10;
	
	public bool ignoreOffset = true;
}
