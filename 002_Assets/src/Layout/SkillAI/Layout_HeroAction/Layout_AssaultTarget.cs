/*
 * Holds hero action settings with timing integers, two Vector3 positions, an effect object and
 * suppress options. The suppress offset and delay each default to 10.
 */
using UnityEngine;

public class Layout_AssaultTarget : Layout_HeroAction
{
	public int applyInterval;
	
	public int fxDelay;
	
	public GameObject fx;
	
	public bool isPlayAtTargetPos;
	
	public Vector3 upPos;
	
	public int moveDelay;
	
	public int upTime;

	public int waitTime;
	
	public bool isFloat;
	
	public int downTime;
	
	public Vector3 dropPos;
	
	public bool isSuppressMode;
	
	public int suppressOffsetX = 10;
	
	public int suppressDelay = 10;
}
