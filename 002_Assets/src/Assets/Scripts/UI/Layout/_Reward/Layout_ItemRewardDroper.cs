/*
 * Settings and sprites for dropping and picking up reward icons: timing values, a stay offset,
 * right padding and margin, icon sprites, a light object and a drop count.
 */
using UnityEngine;

public class Layout_ItemRewardDroper : MonoBehaviour
{
	public float intervalBetweenPicker;
	public float dropTime;
	public float pickupTime;
	
	public Vector3 stayOffset;
	
	public int paddingRight;
	public int marginRight;
	
	public UISprite rewardIcon;
	public UISprite imgRewaedGoodsIcon;
	public UISprite imgRewardGoodsBg;
    public UISprite imgRewardPart;
    public GameObject textureLightObj;
	
	/// <summary>
	/// Integer with no initializer, so 0 unless set in the inspector.
	/// </summary>
	public int dropCount;
}
