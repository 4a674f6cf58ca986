/*
 * Exposes a player's icon, rank, total hero power, name, level and win count labels, a UIAtlas and
 * a Phalanx.
 */
using UnityEngine;

public class Layout_PVPPlayerInfoPanel : Layout_Panel
{
	public UISprite pngPlayerIcon;
	
	public UIAtlas uiAtlas;
	
	public UILabel txtPVPRank;
	
	public UILabel txtAllHeroPower;
	
	public UILabel txtName;
	
	public UILabel txtLevel;
	
	public UILabel txtWinCount;
	
	public Phalanx phalanx;

}
