/*
 * Shows another player's guild fight info in a masked popup: name, level, guild, last account
 * rank, portrait and frame, plus up to four hero teams. _Init resolves the child widgets by name
 * and collects the team grids, and UpdateContent then fills them from a GetPlayerRobInfoDown.
 * Clicking the mask recycles the panel.
 */
using Basic.Managers;
using NetProtocol;
using Object = System.Object;

public class GuildRobPlayerInfoPanel : Panel
{
	//images
	//UISprite
	private UISprite _imgLvBg;

	private UISprite _imgPlayerIcon_Frame;

	private UISprite _imgPlayerImg;

	//labels
	//UILabel
	private UILabel _txtLastAccount;

	private UILabel _txtLastAccountValue;

	private UILabel _txtLv;

	private UILabel _txtName;

	private UILabel _txtWin;

	private UILabel _txtWinValue;

	private UILabel _txtGuildName;

	public System.Collections.Generic.List<Phalanx> teams = new System.Collections.Generic.List<Phalanx>();

	protected override void _PreStart()
	{
		isPopup = true;
		hasMask = true;
	}

	protected override void _Init()
	{
		_InitReference();
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnExitPanel;
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnExitPanel;
	}

	private void _OnExitPanel(UnityEngine.GameObject go)
	{
		Pool.Recycle(gameObject);
	}

	private void _InitReference()
	{
		// Passing true includes inactive children, so widgets hidden at this point are still
		// found.
		var _tmp_UILabels = GetComponentsInChildren<UILabel>(true);
		_txtLastAccount = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtLastAccount");
		_txtLastAccountValue = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtLastAccountValue");
		_txtLv = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtLv");
		_txtName = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtName");
		_txtWin = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtWin");
		_txtWinValue = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtWinValue");
		_txtGuildName = UIUtil.GetComponentByName<UILabel>(_tmp_UILabels, "txtGuildName");

		var _tmp_UISprites = GetComponentsInChildren<UISprite>(true);
		_imgLvBg = UIUtil.GetComponentByName<UISprite>(_tmp_UISprites, "imgLvBg");
		_imgPlayerIcon_Frame = UIUtil.GetComponentByName<UISprite>(_tmp_UISprites, "imgPlayerIcon_Frame");
		_imgPlayerImg = UIUtil.GetComponentByName<UISprite>(_tmp_UISprites, "imgPlayerImg");

		_txtWin.gameObject.SetActive(false);
		_txtWinValue.gameObject.SetActive(false);
		// The order fixes the mapping: teams[0] is team1, which UpdateContent pairs with teamId 1,
		// and so on up to teams[3] and teamId 4.
		var team1 = UIUtil.GetChildByName<Phalanx>(gameObject, "team1");
		var team2 = UIUtil.GetChildByName<Phalanx>(gameObject, "team2");
		var team3 = UIUtil.GetChildByName<Phalanx>(gameObject, "team3");
		var team4 = UIUtil.GetChildByName<Phalanx>(gameObject, "team4");
		teams.Add(team1);
		teams.Add(team2);
		teams.Add(team3);
		teams.Add(team4);
	}

	public void UpdateContent(GetPlayerRobInfoDown data)
	{
		// A null reply closes the panel instead of showing empty fields.
		if (data == null)
		{
			Pool.Recycle(gameObject);
			return;
		}
		_txtLastAccountValue.text = data.lastAccountRank.ToString();
		_txtLv.text = data.playerLv.ToString();
		_txtName.text = data.playerName;
		_txtGuildName.text = data.guildName;
		// The frame and portrait sprite names are the numeric ids converted to strings.
		_imgPlayerIcon_Frame.spriteName = data.playerFrame.ToString();
		_imgPlayerImg.spriteName = data.playerIcon.ToString();
		for (var i = 0; i < 4; i++)
		{
			// Titles come from the localized keys guild_team_1 to guild_team_4.
			UIUtil.GetChildByName<UILabel>(teams[i].gameObject, "txtTeamTitle").text =
				OTManager.Get("guild_team_" + (i + 1));
			// data.teams must not be null; a team id with no match leaves guildMercenaryTeam null.
			var guildMercenaryTeam = System.Array.Find(data.teams, a => a.teamId == i + 1);
			// Every team gets five slots, whether or not the team exists.
			teams[i].Reset(1, 5, 5);
			if (guildMercenaryTeam == null || guildMercenaryTeam.heros.Length <= 0)
			{
				foreach (var abc in teams[i].items)
				{
					abc.GetComponent<GuildFightHeroItem>().content.gameObject.SetActive(false);
				}
			}
			else
			{
				GuildFightHeroItem helper = null;
				for (var j = 0; j < 5; j++)
				{
					helper = teams[i].items[j].GetComponent<GuildFightHeroItem>();
					// Slots past the hero count are hidden; for example, three heroes fill slots 0
					// to 2 and hide slots 3 and 4, and heroes beyond the fifth are not shown.
					if (j < guildMercenaryTeam.heros.Length)
					{
						helper.UpdateContent(guildMercenaryTeam.heros[j]);
						helper.content.gameObject.SetActive(true);
					}
					else
						helper.content.gameObject.SetActive(false);
				}
			}
		}
	}
}
