/*
 * Panel layout with one label for each value that Layout_GuildEnemyGuildInfo stores.
 */
using UnityEngine;

public class Layout_GuildEnemyGuildInfoPanel : Layout_Panel
{
	/// <summary>
	/// 工会的信息
	/// </summary>
	public UILabel guildIdLabel;
	public UILabel guildNameLabel;
	public UILabel guildOwnerNameLabel;
	public UILabel guildMemberNumLabel;
	public UILabel guildPowerLabel;
	public UILabel guildRankLabel;
	public UILabel guildRateLabel;
}
