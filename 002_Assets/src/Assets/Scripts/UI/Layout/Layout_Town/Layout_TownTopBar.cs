/*
 * Town top bar layout: add buttons and bar sprites for coin, diamond and stamina, a stamina hint
 * object, a purchase count label, and mail, special activity and super lottery buttons.
 */
using UnityEngine;

public class Layout_TownTopBar : MonoBehaviour
{
	public UIButton btnAddCoin;
	public UISprite imgCoinBar;
	
	public UIButton btnAddDiamond;
	/// <summary>
	/// Typed as UIButton even though it is named as an image.
	/// </summary>
	public UIButton imgAddDiamond;
	public UISprite imgDiamondBar;
	
	public UIButton btnAddPhyStrength;
	public UISprite imgPhyStrengthBar;
    public GameObject barPhyStrengthHint;
	
	public UILabel	labBuyStrengthNum;
	
	public UIButton btnMail;
	public UIButton btnSpecialActivity;
	public UIButton btnSuperLottery;
}
