/*
 * Holds the head and border sprites for one lottery hero portrait.
 */
using UnityEngine;

public class Layout_LotteryHero : MonoBehaviour
{
	public UISprite spriteHead;
	public UISprite spriteBorder;
}
