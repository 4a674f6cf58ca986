/*
 * Wraps the single image object of one indicator point.
 */
using UnityEngine;

public class Layout_NoticePoint : MonoBehaviour {
	//选中点的图片
	public GameObject img;
}
