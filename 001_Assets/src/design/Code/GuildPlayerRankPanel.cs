/*
 * Guild player ranking popup opened from a GuildFightPanel: _Init sends GUILD_PLAYER_RANK, and
 * ShowRank lays out the rows it is given. Setting parent switches the parent's buff effects off,
 * and _Dispose switches them back on and drops the reference.
 */
using UnityEngine;
using Basic.Managers;
using NetProtocol;
using Basic;
using PureMVC.Patterns;

public class GuildPlayerRankPanel : Panel
{
	private Layout_GuildPlayerRankPanel _mLayout;

	private GuildFightPanel _parent;

	private Layout_GuildPlayerRankPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildPlayerRankPanel>();
			}
			return _mLayout;
		}
	}

	public Phalanx constent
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

	public GuildFightPanel parent
	{
		get
		{
			return _parent;
		}
		set
		{
			_parent = value;
			_parent.DeActivateBuffEffects();
		}
	}

	protected override void _Init()
	{
		Facade.Instance.SendNotification("GUILD_PLAYER_RANK");
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickBtnClose;
	}

	protected override void _Dispose()
	{
		if (_parent != null)
		{
			_parent.ActivateBuffEffects();
			_parent = null;
		}
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickBtnClose;
	}

	private void _OnClickBtnClose(GameObject go)
	{
		Audio.PlayClickClose();
		ToClosePanel();
	}

	public void ShowRank(GuildPlayerRankItemInfo[] data)
	{
		Log.Debug("RANK");
		if (data != null)
		{
			// Each entry is placed by its rank_index rather than its array position, so rank 1
			// lands in slot 0 and every rank must fall within the slots Reset creates.
			constent.Reset(data.Length, 1, data.Length + 1);
			for (var i = 0; i < data.Length; i++)
			{
				var index = data[i].rank_index;
				var ob = Pool.GetComponent<GuildPlayerRankItem>(constent.Get(index - 1));
				ob.UpdataData(data[i]);
			}
		}
	}
}
