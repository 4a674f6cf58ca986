/*
 * Holds one player row's icon, name, fight power, level and rank labels plus a challenge button.
 */
using UnityEngine;

public class Layout_PVPPlayerInfoItem : MonoBehaviour {
	
	public UISprite playerIcon;
	
	public UILabel txtplayerName;
	
	public UILabel txtplayerFightPower;
	
	public UILabel txtplayerLevel;
	
	public UILabel txtplayerRank;
	
	
	public UIButton challengeBtn;
}
