/*
 * Exposes a PhalanxTeam, its middle position and upper, middle and lower parts, with speed 5 and
 * uptime 4 as first-add defaults.
 */
using UnityEngine;

public class Layout_WebAlertPanel : Layout_Panel
{
	public PhalanxTeam content;
	
	public Vector3 contentMiddlePosition;
	
	public GameObject goUpper;
	
	public GameObject goMiddle;
	
	public GameObject goLower;
	
	public float speed = 5.0f;
	
	public float uptime = 4.0f;
}
