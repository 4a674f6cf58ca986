/*
 * Guild ranking popup: _Init sends a GUILD_RANK notification and listens for the GUILD_RANK event,
 * which ShowRank answers by sorting and building the list. _Dispose must remove the same listener,
 * or a closed panel keeps receiving the event.
 */
using UnityEngine;
using Basic.Managers;

public class GuildRankPanel : Panel
{
	private Layout_GuildRankPanel _mLayout;

	private Layout_GuildRankPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildRankPanel>();
			}
			return _mLayout;
		}
	}

	public AsynPhalanx constent
	{
		get
		{
			return _layout.constent;
		}
	}

	public UIButton closeBtn
	{
		get
		{
			return _layout.closeBtn;
		}
	}

	public GameObject selfRank
	{
		get
		{
			return _layout.selfRank;
		}
	}

	public int MAX_RANK_NUM
	{
		get
		{
			return _layout.MAX_RANK_NUM;
		}
	}

	protected override void _Init()
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_RANK");
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickBtnClose;
		EventManager.instance.AddEventListener(EventManager.instance, "GUILD_RANK", ShowRank);
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickBtnClose;
		EventManager.instance.RemoveEventListener(EventManager.instance, "GUILD_RANK", ShowRank);
	}

	void ShowRank(params object[] args)
	{
        Log.Debug("Received Rank info");
        var data = args[0] as NetProtocol.Guild_rankDown;
		// Sorts the received array in place, ascending by rank_index, so the rows appear with the
		// top rank first.
		System.Array.Sort(data.others, (a, b) =>
		{
			return a.rank_index.CompareTo(b.rank_index);
		});
		constent.Build<GuildRankItem, NetProtocol.GuildRankItemInfo>(data.others.Length, 1, data.others);
		// Once the guild's own rank is MAX_RANK_NUM or more, for example 57 with a limit of 50, a
		// separate self row shows it without highlighting.
		if (GuildManager.instance.GuildData.rank >= MAX_RANK_NUM)
		{
			selfRank.SetActive(true);
			Pool.GetComponent<GuildRankItem>(selfRank).UpdataData(data.myInfo, false);
		}
		else
		{
			selfRank.SetActive(false);
		}
	}

	private void _OnClickBtnClose(GameObject go)
	{
		Audio.PlayClickClose();
		ToClosePanel();
	}
}
