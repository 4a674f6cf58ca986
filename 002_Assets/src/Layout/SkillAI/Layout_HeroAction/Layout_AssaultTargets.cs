/*
 * Shares some of Layout_AssaultTarget's fields, leaves out its drop, float and suppress settings,
 * and adds hitDelay.
 */
using UnityEngine;

public class Layout_AssaultTargets : Layout_HeroAction 
{
	public int fxDelay;
	
	public GameObject fx;
	
	public bool isPlayAtTargetPos;
	
	public Vector3 upPos;
	
	public int hitDelay;
	
	public int upTime;

	public int waitTime;
}
