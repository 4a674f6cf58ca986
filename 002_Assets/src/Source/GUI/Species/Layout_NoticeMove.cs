/*
 * MonoBehaviour holding three int settings: speed, height and width.
 */
using UnityEngine;

public class Layout_NoticeMove : MonoBehaviour
{
	public int speed;
	public int height;
	public int width;
}
