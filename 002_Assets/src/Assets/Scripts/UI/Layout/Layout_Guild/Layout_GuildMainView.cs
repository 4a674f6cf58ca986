/*
 * Guild main view layout. It groups the guild's name, resources and id; a guild fight block with
 * both guilds' names, resources and resource bars and a win or fail image; power, rank, win and
 * notice labels; buttons for rank, shop, fight, expedition and management; a member PhalanxBox
 * with its scroll view; close buttons, an end-time label, a red-dot sprite, and an editor input
 * with a note label.
 */
using UnityEngine;

public class Layout_GuildMainView : Layout_Panel
{
    public UILabel guildName;
    public UILabel guildRes;
    public UILabel guildId;
    public UILabel preGuildFightLabel;
    public GameObject objGuildFightInfo;
	public UILabel textMyGuildName;
	public UILabel textMyGuildResources;
	public UILabel textOppGuildName;
	public UILabel textOppGuildResources;
	public UISprite myGuildResourceBar;
	public UISprite oppGuildResourceBar;
	
	/// <summary>
	/// Kept apart from the button it sits on, so it can be shown or hidden by itself.
	/// </summary>
	public UISprite holoForApplyingBtn;
	
	public UILabel guildPowerLabel;
	public UILabel guildRankLabel;
	public UILabel guildWinNumLabel;
	public UILabel guildNoticeLabel;
	public UILabel myRankLabel;
	public UIButton guildRankBtn;
	public UIButton guildShopBtn;
	public UIButton guildFightBtn;
	public UIButton guildExpedition;
	public UISprite swordSprite;
	public UISprite crownSprite;
	public UILabel textRodPoint;
	public UISprite imgWinOrFail;
	
    public PhalanxBox members;
	public UIScrollView scrollView;

    public UIButton closeBtn;
    public UIButton webBtnClose;
    public UILabel endDistance;
    public UISprite spriteDotRed;
    public UIButton guildManagerBtn;
	public GameObject goRes;
	public GameObject resBar;
    public UIInput editor;
    public UILabel txtGuildNote;
}
