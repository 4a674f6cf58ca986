/*
 * Extends the hero action settings with a beam effect and interval and delay fields.
 */
using UnityEngine;

public class Layout_ShootBeam : Layout_HeroAction {
	
	public int applyInterval;

	public GameObject beamFX;	
	
	public int fxDelay;
	
	public int hitDelay;
}
