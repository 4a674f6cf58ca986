/*
 * MonoBehaviour holding an int speed and a float maxScale set in the Inspector.
 */
using UnityEngine;

public class Layout_NoticeScale : MonoBehaviour
{
	public int speed;
	public float maxScale;
}
