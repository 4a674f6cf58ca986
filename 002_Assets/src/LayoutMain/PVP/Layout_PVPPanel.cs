/*
 * Exposes the main PVP screen: buttons for closing, rank, rewards, change, records, recharge,
 * fighting, reset and buying counts, a btnShow sprite, labels for remaining time, rank, power and
 * time count, a first-hero texture, a time group, a Phalanx and an xOffset value.
 */
using UnityEngine;

public class Layout_PVPPanel : Layout_Panel {

	public UIButton btnWebClose;

	public UIButton btnClose;
	
	public UIButton btnPVPRank;
	
	public UIButton btnReward;
	
	public UIButton btnChange;
	
	public UIButton btnFightRecord;
	
	public UIButton btnRecharge;
	
	public UIButton btnPVPFight;
	
	public UIButton btnResetPVP;
	
	public UIButton btnBuyPVPCount;
	
	public UISprite btnShow;
	
	public UILabel txtPvPRemainTime;
	
	public UILabel txtMyPVPRank;
	
	public UILabel txtMyPower;
	
	public UILabel txtTimeCount;
	
	public UITexture imgFirstHero;
	
	public GameObject objTime;
	
	public Phalanx phalanx;

	public float xOffset;
}
