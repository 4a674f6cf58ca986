/*
 * Main guild fight panel layout: both guilds' names and resources, plunder, rank, attack and time
 * labels, buff display, buttons for rank, statistics, enemy info, rules and refresh, and a dragged
 * list centred by UICenterOnChild.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GuildFightPanel : Layout_Panel
{
    public UIButton btnClose;
    public UIButton btnWebClose;
	public UILabel plunder;
	public UILabel rank;
	
	public UILabel textPlayerName;
	public UILabel textAttackNum;
	
	public UILabel oneselfGuild;
	public UILabel enemyGuild;
	public UILabel oneselfGuildRes;
	public UILabel enemyGuildRes;
	
	public UILabel offensiveTimes;
	public UILabel endDistance;
	
	public UILabel labelBuff;
	public UISprite spriteBuff;
	public UILabel labelLevel;
	public UISprite labelIcon;
	public UIButton rankBtn;
	public UIButton fightStatisticsBtn;
	public UILabel vactorLabel;
	public UIButton enemyGuildInfoBtn;
	public UIButton ruleBtn;
	public UIButton refreshBtn;
	public List<GameObject> buffEffects;
	
	public GameObject goGuild;
	public GameObject goRevert;
	public GameObject goEditorFightTeam;
	
    /// <summary>
    /// Typed as UISprite, not as a scroll view.
    /// </summary>
    public UISprite dragPanel;
	public UICenterOnChild centerOnChild;
	/// <summary>
	/// Float with no initializer, so 0 until set in the inspector.
	/// </summary>
	public float tolerance;
}
