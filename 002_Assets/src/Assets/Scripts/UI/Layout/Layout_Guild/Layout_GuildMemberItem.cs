/*
 * Guild member row: details, accept and refuse buttons; name, level, power, office and VIP labels
 * with the VIP object; an icon and two background sprites.
 */
using UnityEngine;

public class Layout_GuildMemberItem : MonoBehaviour
{
    public UIButton detailsBtn;
    public UIButton determineBtn;
    public UIButton refuseBtn;
    public UILabel playerName;
    public UILabel playerLevel;
    public UILabel playerPower;
    public UILabel officeLabel;
    public UISprite playerIcon;
	public UILabel playerVipLabel;
	public GameObject vipGameObject;
	public UISprite bg;
	public UISprite bgBlue;
}
