/*
 * Holds a hero's icon, name, description, part and frame images.
 */
using UnityEngine;

public class Layout_LotteryHeroShow : MonoBehaviour
{
	public UISprite heroIcon;
	public UILabel heroName;
	public UILabel heroDesc;
	public UISprite imgPart;
	public UISprite imgFrame;
}
