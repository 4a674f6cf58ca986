/*
 * Town hall layout grouping each feature entry as a BtnSet, plus show objects for several
 * features, a guild fight flag, and two camera positions for before and after the guild opens.
 */
using UnityEngine;

public class Layout_HollUI : MonoBehaviour
{
	public BtnSet btnPVP;
    public BtnSet btnshop;
    public BtnSet btnGuild;
    public BtnSet btnBattle;
	public BtnSet btnLottery;
	public BtnSet btnExpedition;
    public BtnSet btnHideShop;
	
	public BtnSet btnActivityBattle;
	public BtnSet btnEnchant;
	
	public GameObject goGuildFightFlag;
	
	public GameObject goPvpShow;
	public GameObject goRewardShow;
	public GameObject goActivityShow;
	public GameObject goGuildAppliersShow;

    /// <summary>
    /// Both Vector3 values are (0, 0, 0) unless set in the inspector.
    /// </summary>
    public Vector3 afterOpenGuildCameraPos;
    public Vector3 beforeOpenGuildCameraPos;
}

/// <summary>
/// Serializable pair of a button object and an image object, so each entry is edited as one unit in
/// the inspector.
/// </summary>
[System.Serializable]
public class BtnSet
{
    public GameObject goBtn;
    public GameObject goImg;
}
