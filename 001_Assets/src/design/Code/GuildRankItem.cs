/*
 * Draws one guild ranking row for AsynPhalanx. Assigning data re-renders the row whenever the
 * value is not null, even when it is the same object. UpdataData shows a medal sprite for ranks 1
 * to 3 and a number otherwise, and tints the background for the player's own guild.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;

public class GuildRankItem : MonoBehaviour,IAsynPhalanxItem<GuildRankItemInfo>
{
	private Layout_GuildRankItem _mLayout;

	private GuildRankItemInfo _data;

	private Layout_GuildRankItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildRankItem>();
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

	public UILabel winNums
	{
		get
		{
			return _layout.winNums;
		}
	}

	public UILabel power
	{
		get
		{
			return _layout.power;
		}
	}

	public UILabel serverName
	{
		get
		{
			return _layout.serverName;
		}
	}

	public UISprite backGround
	{
		get
		{
			return _layout.backGround;
		}
	}

	public UISprite top3RankSprite
	{
		get
		{
			return _layout.top3RankSprite;
		}
	}

	public Color selfColor
	{
		get
		{
			return _layout.selfColor;
		}
	}

	public GuildRankItemInfo data
	{
		get
		{
			return _data;
		}
		set
		{
			// The cast to object forces a reference comparison and bypasses any overloaded
			// operator.
			if ((object)value != _data)
			{
				_data = value;
			}
			if (_data != null)
			{
				UpdataData(_data);
			}
		}
	}

	public void UpdataData(GuildRankItemInfo data, bool ifHighLightBackground = true)
	{
		// Ranks 1 to 3 hide the number label and show top3RankSprite; ranks of 0, negative ranks
		// and ranks of 4 and up do the reverse.
		if (data.rank_index > 3 || data.rank_index < 1)
		{
			rankIndex.gameObject.SetActive(true);
			top3RankSprite.gameObject.SetActive(false);
		}
		else
		{
			rankIndex.gameObject.SetActive(false);
			top3RankSprite.gameObject.SetActive(true);
		}
		switch (data.rank_index)
		{
			case 1:
				top3RankSprite.spriteName = "pvp_rank_1st";
				break;
			case 2:
				top3RankSprite.spriteName = "pvp_rank_2nd";
				break;
			case 3:
				top3RankSprite.spriteName = "pvp_rank_3rd";
				break;
			default:
				break;
		}
		// A rank of 0 or below shows the localized guild_no text instead of a number.
		rankIndex.text = data.rank_index <= 0 ? OTManager.Get("guild_no") : data.rank_index.ToString();
		guildName.text = data.guild_name;
		if (ifHighLightBackground && data.guildId == GuildManager.instance.oneselfData.guildId)
		{
			backGround.color = selfColor;
		}
	}
}
