/*
 * Battle UI layout: a hero phalanx; countdown, replay and turn displays; stop and auto buttons
 * with coin and reward labels; anchor transforms for item and coin pickup and counts; tips; team
 * names, guild names and icons for two sides; and a left-time object with its offset.
 */
using UnityEngine;

public class Layout_DotaUI : Layout_Panel
{
    public Phalanx	phalanx;

    public GameObject	goTimeParent;
    public UILabel	    txtCountdown;
    public GameObject	goIsRePlay;

    public UIButton 	btnStop;
    public UIButton 	btnAuto;
    public UILabel      txtCoin;
    public UILabel      txtReward;
    public UILabel txtAutoFight;

	/// <summary>
	/// Items and coins each have their own pickup anchor and count anchor, four separate transforms
	/// in all.
	/// </summary>
	public Transform itemPickupPos;
    public Transform coinPickupPos;
    public Transform itemCountPos;
    public Transform coinCountPos;
    public GameObject goRewardParent;

    public UISprite goNextTip;
    public UILabel turnCount;
    public GameObject objReplayInfor;
	
	public GameObject goGuildTeamInfos;
	public UILabel guildTeamName1Label;
	public UILabel guildTeamName2Label;
	public UILabel guildName1;
	public UILabel guildName2;
	public UISprite teamIcon1;
	public UISprite teamIcon2;
	public UILabel txtTeamName1;
	public UILabel txtTeamName2;
    public GameObject goTooltip;
    public GameObject goToturialTip;
	
	public GameObject objLeftTime;
	/// <summary>
	/// (0, 0, 0) unless set in the inspector.
	/// </summary>
	public Vector3 leftTimeOffset;


}
