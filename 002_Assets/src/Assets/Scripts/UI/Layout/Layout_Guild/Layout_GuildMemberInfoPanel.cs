/*
 * Panel layout for one guild member: profile labels and portrait, a list of team phalanxes, and
 * buttons to remove, manage, assign or open a private chat.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildMemberInfoPanel : Layout_Panel
{
    /// <summary>
    /// 上阵信息
    /// </summary>
	public	UILabel levelLabel;
    public UILabel    nameLabel;
    public UILabel    officeTitleLabel;
    public UILabel    officeLabel;
	public UILabel	powerLabel;
	public UISprite	playerSprite;

    public List<Phalanx> teams;

    public UIButton removeBtn;
    public UIButton manageBtn;
    public UIButton assignmentBtn;

    public UIButton btnPrivateChat;

	public UILabel manageBtnLabel;
}
