/*
 * Adds effect delay, jump distance and jump duration integers to the hero action settings.
 */
using UnityEngine;

public class Layout_Jump : Layout_HeroAction {

	public int fxDelay;
	
	public int jumpDistance;
	
	public int jumpDuration;
}
