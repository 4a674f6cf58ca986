/*
 * Holds the icon and frame sprites for one lottery icon.
 */
using UnityEngine;

public class Layout_SuperLotteryIcon : MonoBehaviour
{
	public UISprite imgIcon;
		
	public UISprite imgFrame;
}
