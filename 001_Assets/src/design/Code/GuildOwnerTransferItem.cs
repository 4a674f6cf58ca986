/*
 * Fills one member row for guild ownership transfer and turns its clicks into PureMVC
 * notifications. MemberInfo loads the id, name, level and power from an object array and decides
 * whether the transfer button shows. Clicking the background asks for that player's info, and the
 * transfer button sends the stored playerId. Handlers are attached in Start and removed in
 * OnDestroy, so they live as long as the component.
 */
using UnityEngine;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GuildOwnerTransferItem : MonoBehaviour
{
	private Layout_GuildOwnerTransferItem _mLayout;

	private long playerId;

	private Layout_GuildOwnerTransferItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GuildOwnerTransferItem>();
			}
			return _mLayout;
		}
	}

	public UIButton transfeBtn
	{
		get
		{
			return _layout.transfeBtn;
		}
	}

	public UILabel playerName
	{
		get
		{
			return _layout.playerName;
		}
	}

	public UILabel playerLevel
	{
		get
		{
			return _layout.playerLevel;
		}
	}

	public UILabel playerPower
	{
		get
		{
			return _layout.playerPower;
		}
	}

	public GameObject bg
	{
		get
		{
			return _layout.bg;
		}
	}

	public void Start()
	{
		Log.Debug("start guild member item");
		_AddButtonEvents();
	}

	public void OnDestroy()
	{
		_RemoveButtonEvents();
	}

	public void MemberInfo(object[] data, int type = 3)
	{
		Log.Debug("Data length: " + data.Length);
		// A five-element array carries its fields from index 1 and leaves index 0 unread; an array
		// of any other length is read from index 0. The id slot must hold a boxed long, or the
		// unboxing cast throws.
		if (data.Length == 5)
		{
			playerId = (long) data[1];
			playerName.text = (string) data[2];
			playerLevel.text = data[3].ToString();
			playerPower.text = data[4].ToString();
			Log.Debug("Name: " + data[2]);
		}
		else
		{
			playerId = (long) data[0];
			playerName.text = (string) data[1];
			playerLevel.text = data[2].ToString();
			playerPower.text = data[3].ToString();
		}
		// Only the chairman sees the button, and never on their own row.
		if (GuildManager.instance.IsChairman && playerId != PlayerManager.me.playerId)
		{
			transfeBtn.gameObject.SetActive(true);
		}
		else
		{
			transfeBtn.gameObject.SetActive(false);
		}
	}

	public void OnClickInquiry(GameObject go)
	{
		Log.Debug("查看");
		Audio.PlayClickOk();
		// The array is inferred as long[], so the 2 is sent as a long beside playerId.
		Facade.Instance.SendNotification("GUILD_PLAYER_INFO", new[]
		{
			playerId,
			2
		});
	}

	private void _OnClickTransferBtn(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("TRANSFER_GUILD", playerId);
	}

	private void _AddButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick += OnClickInquiry;
		Pool.GetComponent<UIEventListener>(transfeBtn).onClick += _OnClickTransferBtn;
	}

	private void _RemoveButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick -= OnClickInquiry;
		Pool.GetComponent<UIEventListener>(transfeBtn).onClick -= _OnClickTransferBtn;
	}
}
