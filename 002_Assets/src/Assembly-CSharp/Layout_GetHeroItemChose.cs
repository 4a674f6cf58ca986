/*
 * Layout of a selectable item entry: name, level, usage and full-experience labels, and item,
 * selection and slider sprites. It also holds stars, a level-up effect with two effect positions,
 * long-press delay and interval timings, and a ProgressAnimationPlayer.
 */
using UnityEngine;

public class Layout_GetHeroItemChose : MonoBehaviour
{
	public UILabel name;

	public UISprite imgItem;

	public UILabel levelLabel;

	public GameObject bg;

	public UISprite selectionSprite;

	public UILabel expFullTips;

	public GameObject parent;

	public UISprite propSprite;

	public UISprite sliderForegroundSprite;

	public Phalanx stars;

	public GameObject levelUpEffect;

	public UILabel usedNumLabel;

	public float longPressDelay;

	public float delay;

	public float interval;

	public ProgressAnimationPlayer player;

	public Vector3 effectsPos1;

	public Vector3 effectsPos2;

	public Layout_GetHeroItemChose()
	{
	}
}
