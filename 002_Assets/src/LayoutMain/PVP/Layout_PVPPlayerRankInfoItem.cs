/*
 * Holds one rank row's labels and sprites plus three Inspector colors named for first, second and
 * third place.
 */
using UnityEngine;

public class Layout_PVPPlayerRankInfoItem : MonoBehaviour
{
	public UILabel txtRank;
	
	public UILabel txtNickName;
	
	public UILabel txtLevel;
	
	public UISprite imgPlayerIcon;
	
	public Color FIRSTCOLOR;

	public Color SECONDCOLOR;

	public Color THIRDCOLOR;

	public UISprite spRank;

	public UISprite spBg;
}
