/*
 * Inherits the labels, buttons and Phalanx containers of Layout_BaseBattleLevelPanel and adds
 * wipe, elite and close controls plus a float scale, all assigned in the Inspector.
 */
using UnityEngine;

public class Layout_BattleLevelPanel : Layout_BaseBattleLevelPanel {
	
	public UIButton btnWebClose;
	
	public UIButton btnWipe;

    public UIButton btnWipe10;
	
	public UIButton btnAddEliteTime;
	
	public UISprite spWipe;

    public UISprite spWipe10;

	public GameObject goWipeParent;
	
	public GameObject goRemainWipeTimesParent;
	
	public UILabel txtWipeCount;

    public UILabel txtRemainWipeTimes;

    public UILabel txtEliteRemainTimes;
	
	public GameObject goEliteEnterCount;
	
	public float scale;
}
