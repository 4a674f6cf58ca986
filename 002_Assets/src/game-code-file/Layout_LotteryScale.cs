/*
 * Holds scale animation settings: a time, a start flag, and start, end and final scales defaulting
 * to 0, 1 and 0.6.
 */
using UnityEngine;

public class Layout_LotteryScale : MonoBehaviour
{
	public float fTime;

	public bool bScaleOnStart = false;
	
	public Vector3 vec3StartScale = new Vector3(0f, 0f, 0f);
	
	public Vector3 vec3EndScale = new Vector3(1, 1, 1);
	
	public Vector3 vec3FinalLocalScale = new Vector3(0.6f, 0.6f, 0.6f);
}
