/*
 * Adds canChangeSingleToAoe and a radius to the action-target settings.
 */
using UnityEngine;

public class Layout_SingleTarget : Layout_ActionTarget {
	
	public bool canChangeSingleToAoe;
	public int radius;
}
