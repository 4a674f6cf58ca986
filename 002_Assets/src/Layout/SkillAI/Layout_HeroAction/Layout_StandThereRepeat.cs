/*
 * Adds a repeat effect, with interval and times counts, to the hero action settings.
 */
using UnityEngine;

public class Layout_StandThereRepeat : Layout_HeroAction {

	public int applyInterval;
	
	public int fxDelay;
	
	public GameObject repeatFX;

	public int interval;

	public int times;
}
