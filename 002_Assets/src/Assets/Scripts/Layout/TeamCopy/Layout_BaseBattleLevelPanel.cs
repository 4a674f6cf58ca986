/*
 * Holds references to a level panel's labels, buttons, texture and two Phalanx containers.
 * Layout_BattleLevelPanel inherits these and adds further controls.
 */
using UnityEngine;

public class Layout_BaseBattleLevelPanel : Layout_Panel {
	
	public UILabel txtLevelName;

	public UITextList txtLevelDes;

	public Phalanx rewardPhalanx;
	
	public Phalanx enemyPhalanx;
	
	public UIButton btnFight;
	
	public UIButton btnClose;

	public UITexture imgHero;

	public UILabel txtPhyNeed;

}
