/*
 * Adds flight speed, height, distance and hit-area integers to the hero action settings.
 */
using UnityEngine;

public class Layout_ShootHero : Layout_HeroAction {

	public int applyInterval;

	public int fxDelay;
	
	public int flySpeed;

	public int flyHeight;
	
	public int distance;

	public int hitArea;
	
}
