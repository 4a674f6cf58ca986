/*
 * Holds the name label and hot-flag sprite for one activity menu entry.
 */
using UnityEngine;

public class Layout_NewActivityMenu : MonoBehaviour
{
	public UILabel activityNameLabel;
	
	public UISprite hotFlag;
}
