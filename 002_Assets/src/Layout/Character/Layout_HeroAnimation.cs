/*
 * Holds three Transform anchors and an isLoopVictory flag that defaults to true.
 */
using UnityEngine;

public class Layout_HeroAnimation : MonoBehaviour {
	
	public Transform unitHUDAnchor;

	public Transform top;

	public Transform center;
	
	public bool isLoopVictory = true;
}
