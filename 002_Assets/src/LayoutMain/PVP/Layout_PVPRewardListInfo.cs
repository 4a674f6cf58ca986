/*
 * Holds the sprite and count label for one reward entry.
 */
using UnityEngine;

public class Layout_PVPRewardListInfo : MonoBehaviour
{
	public UISprite pngReward;
	
	public UILabel txtReawrdcount;
}
