/*
 * Holds the single UITexture image shown by one notice entry.
 */
using UnityEngine;

public class Layout_NoticeItem : MonoBehaviour {
	//标题
	public UITexture img;

}
