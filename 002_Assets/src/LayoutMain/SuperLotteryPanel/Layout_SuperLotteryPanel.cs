/*
 * Exposes the lottery board's buttons, total label, bet lists, and parent objects for bets,
 * diamonds, effects and a mask.
 */
using UnityEngine;

public class Layout_SuperLotteryPanel : Layout_Panel
{
	/// <summary>
	/// Defaults give 5 rows by 4 columns, 20 cells; serialized Inspector values override them.
	/// </summary>
	public int MAX_ROW = 5;
	
	public int MAX_COLUM = 4;
		
	public UIButton btnClose;
	
	public UIButton btnProstrate;
	
	public UIButton btnHelp;
	
	public UIButton btnChange;
	
	public UILabel txtAllBounds;
		
	public AsynPhalanx phalanx;
	
	public Phalanx myBetsPhalanx;
	
	public GameObject goSuperLotteryBetParent;
	
	public GameObject goSuperLotteryDiamondParent;
	
	public GameObject goFxParent;
	
	public GameObject goMask;
}
