/*
 * Displays one row of the guild player ranking and, on a background click, sends a
 * GUILD_PLAYER_INFO notification with the row's player id and 2. UpdataData stores that id for the
 * click handler, so it must run before any click for the right player to be sent.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;

public class GuildPlayerRankItem : MonoBehaviour
{
	private Layout_GuildPlayerRankItem _mLayout;

	private long _playerId;


	private Layout_GuildPlayerRankItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildPlayerRankItem>();
			}
			return _mLayout;
		}
	}

	public UILabel rankIndex
	{
		get
		{
			return _layout.rankIndex;
		}
	}

	public UILabel guildName
	{
		get
		{
			return _layout.guildName;
		}
	}

	public UILabel level
	{
		get
		{
			return _layout.level;
		}
	}

	public UILabel res
	{
		get
		{
			return _layout.res;
		}
	}

	public GameObject bg
	{
		get
		{
			return _layout.bg;
		}
	}

	public UISprite bgSprite
	{
		get
		{
			return _layout.bgSprite;
		}
	}

	public Color selfColor
	{
		get
		{
			return _layout.selfColor;
		}
	}

	private void Start()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick += _OnClickInquiry;
	}

	private void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick -= _OnClickInquiry;
	}

	public void UpdataData(GuildPlayerRankItemInfo down)
	{ 
		Log.Debug("Rank111");
		_playerId = down.player_id;
		rankIndex.text = down.rank_index.ToString();
		guildName.text = down.nickname.ToString();
		level.text = down.player_level.ToString();
		res.text = down.snatch_res.ToString();
		// Tints the row with selfColor for the local player; other rows keep whatever color the
		// sprite already has.
		if (down.player_id == PlayerManager.me.playerId)
		{
			bgSprite.color = selfColor;
		}
	}

	private void _OnClickInquiry(GameObject go)
	{
		Log.Debug("查看"); 
		Audio.PlayClickOk();
		// Same payload shape as the transfer row: a long[] holding the id and 2.
		Facade.Instance.SendNotification("GUILD_PLAYER_INFO", new[]
		{
			_playerId,
			2
		});
	}
}
