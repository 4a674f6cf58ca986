/*
 * Lets the player view and arrange the guild fight teams held by GuildProxy. _Init sends protocol
 * message 30100 and wires three buttons, and UpdateGuildTeamEditorPanel rebuilds the team list
 * from the proxy and leaves change mode. The edit button opens FormationModule; its confirm calls
 * SendGuildDefindTeam on the proxy, and its cancel rebuilds this panel. isChanging is pushed to
 * every GuildTeamItem through UpdateBtnChangeState.
 */
using Basic;
using Basic.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Patterns;

public class GuildTeamEditorPanel : Panel
{
	public bool isChanging;

	private Layout_GuildTeamEditorPanel _mLayout;

	private const int MAX_GUILD_TEAM_COUNT = 4;

	private GuildFightPanel _parent;


	private Layout_GuildTeamEditorPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildTeamEditorPanel>();
			}
			return _mLayout;
		}
	}

	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}

	public UIButton btnChange
	{
		get
		{
			return _layout.btnChange;
		}
	}

	public UIButton btnEditor
	{
		get
		{
			return _layout.btnEditor;
		}
	}

	public AsynPhalanx asynPhalanx
	{
		get
		{
			return _layout.asynPhalanx;
		}
	}

	private GuildProxy _proxy
	{
		get
		{
			// Looked up from the Facade on every access rather than cached.
			return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		}
	}

	public GuildFightPanel parent
	{
		get
		{
			return _parent;
		}
		set
		{
			_parent = value;
			// Assigning parent turns that panel's buff effects off immediately, so the value must
			// not be null.
			_parent.DeActivateBuffEffects();
		}
	}

	protected override void _Init()
	{
		isChanging = false;
		UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = OTManager.Get("guild_change_team");
		ProtocolManager.instance.SendMessage(30100, null);
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnChange).onClick += _OnBtnChangeClick;
		Pool.GetComponent<UIEventListener>(btnEditor).onClick += _OnBtnEditorClick;
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnChange).onClick -= _OnBtnChangeClick;
		Pool.GetComponent<UIEventListener>(btnEditor).onClick -= _OnBtnEditorClick;
	}

	private void _OnBtnCloseClick(GameObject go)
	{
		// Closing goes through a notification rather than ToClosePanel, so the handler of
		// HIDE_EDITOR_GUILD_FIGHT_TEAM does the hiding.
		Facade.Instance.SendNotification("HIDE_EDITOR_GUILD_FIGHT_TEAM");
	}

	private void _OnBtnEditorClick(GameObject go)
	{
		Audio.PlayClickOk();
		ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation
		{
			maxTeamCount = _proxy.maxEditorTeamCount,
			type = 11,
			onConfirm = _OnFormationPanelFightBtnClick,
			onCancel = () =>
				{
					UpdateGuildTeamEditorPanel();
				}
		});
	}

	private void _OnFormationPanelFightBtnClick()
	{
		_proxy.SendGuildDefindTeam();
	}

	private void _OnBtnChangeClick(GameObject go)
	{
		// Each click flips change mode and pushes the new state to every item; when change mode
		// ends, the items also redraw their team data.
		isChanging = !isChanging;
		UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = isChanging ? OTManager.Get("guild_cancle_change_team"):OTManager.Get("guild_change_team");
		for (var i = 0; i < asynPhalanx.items.Count; i++)
		{
			asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateBtnChangeState(isChanging);
			if(!isChanging)
			{
				asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateGuildTeamItem();
			}
		}
	}

	public void UpdateGuildTeamEditorPanelEditor()
	{
		// Refreshes only each item's selection state and leaves change mode as it is.
		for (var i = 0; i < asynPhalanx.items.Count; i++)
		{
			asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateGuildTeamItemSelectState();
		}
	}

	public void UpdateGuildTeamEditorPanel()
	{
		isChanging = false;

		// maxEditorTeamCount is cast to int for Build, and the team list is passed as an array
		// through ToArray.
		asynPhalanx.Build<GuildTeamItem, GuildTeam>((int)_proxy.maxEditorTeamCount, 1, _proxy.guildTeam.ToArray());

		// isChanging was just set to false, so this line always shows the guild_change_team text.
		UIUtil.GetChildByName<UILabel>(btnChange.gameObject, "Label").text = isChanging ? OTManager.Get("guild_cancle_change_team"):OTManager.Get("guild_change_team");
		for (var i = 0; i < asynPhalanx.items.Count; i++)
		{
			asynPhalanx.items[i].GetComponent<GuildTeamItem>().UpdateBtnChangeState(false);
		}
	}
}
