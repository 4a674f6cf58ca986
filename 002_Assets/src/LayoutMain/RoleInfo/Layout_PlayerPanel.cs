/*
 * Exposes the player info screen: icon and frame sprites, name, level, exp, hero limit, id and
 * guild labels, buttons for renaming, changing icon and frame, exit, guild exit, btnBlindEmail and
 * settings, plus a guild group object and a UIAtlas.
 */
using UnityEngine;

public class Layout_PlayerPanel : Layout_Panel {

	public UISprite playerIcon;
	public UISprite playerIconFrame;

	public UILabel txtPlayerName;
	
	public UILabel txtPlayerLevel;
	
	public UILabel txtPlayerExp;
	
	public UILabel txtHeroLevelLimit;
	
	public UILabel txtPlayerId;
	
	public UILabel txtPlayerGuild;
	public UILabel txtPlayerGuildID;
	public UILabel txtGuild;// 创建公会
	public UIButton btnClose;
	
	public UIButton btnMotifyName;
	
	public UIButton btnMotifyPlayerIcon;

	public UIButton btnMotifyPlayerIconFrame;

	public UIButton btnExit;

	public UIButton btnExitGuild;
	
	public UIButton btnBlindEmail;

	public UIButton btnSystemSeting;
	
	public GameObject objGuild;

	public UIAtlas uiAtlas;
}
