/*
 * Holds one PVP fight record row: result and player sprites, name, level, time and rank-change
 * labels with a rank-change sprite, and Select and Share buttons.
 */
using UnityEngine;

public class Layout_PVPFightRecordItem : MonoBehaviour {
	
	public UISprite pngFightResult;
	
	public UISprite pngPlayerIcon;
	
	public UILabel txtPlayerName;
	
	public UILabel txtPlayerlevel;
	
	public UILabel txtPlayerFightTime;
	
	public UILabel txtPlayerRankChange;
	
	public UISprite pngPlayerRankChange;
	
	public UIButton btnSelectRecord;

	public UIButton btnShare;
}
