/*
 * Panel layout for an enemy guild member's profile labels and icon, plus a list of team phalanxes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildEnemyMemberInfoPanel : Layout_Panel
{
    public UILabel    name;
	public UISprite		iconSprite;
	public UILabel	powerLabel;
	public UILabel	pointLabel;
	public UILabel levelLabel;
	public UILabel guildNameLabel;
	
	public List<Phalanx> teams;
}
