/*
 * Layout of an activity item, referencing its icon, grade and part sprites.
 */
using UnityEngine;

public class Layout_ActivityItem : MonoBehaviour
{
	public UISprite pngIcon;

	public UISprite pngGrade;

	public UISprite pngPart;

	public Layout_ActivityItem()
	{
	}
}
