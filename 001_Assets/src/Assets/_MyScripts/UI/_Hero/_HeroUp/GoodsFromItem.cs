/*
 * Shows one book turn where a goods item can be obtained, including whether it is open and how
 * many attempts remain. When it is open, a click takes the player there. UpdateItem sets isOk, and
 * the click handler reads it. If the turn id is not found, all fields keep their values from the
 * previous call.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Config;
using NetProtocol;

public class GoodsFromItem : MonoBehaviour
{
	Layout_GoodsFromItem _mLayout;
	BookTurn bt;
	string _levelNotOpen;
	string _notOpen;
	string _normal;
	string _elite;
	bool isOk;

	#region Properties
	
	Layout_GoodsFromItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsFromItem>();
			}
			return _mLayout;
		}
	}
	
	public UILabel desc
	{
		get
		{
			return _layout.desc;
		}
	}
	
	public UISprite imgItem
	{
		get
		{
			return _layout.imgItem;
		}
	}
	
	public UILabel name
	{
		get
		{
			return _layout.name;
		}
	}
	
	public UILabel sum
	{
		get
		{
			return _layout.sum;
		}
	}
	
	public UISprite bg
	{
		get
		{
			return _layout.bg;
		}
	}
	
	#endregion //Properties

	void Awake()
	{
		_levelNotOpen = Basic.Managers.OTManager.Get("Hero_level_not_open");
		_notOpen = Basic.Managers.OTManager.Get("Hero_not_open");
		_normal = Basic.Managers.OTManager.Get("Hero_normal");
		_elite = Basic.Managers.OTManager.Get("Hero_elite");
		Pool.GetComponent<UIEventListener>(bg).onClick += _OnBtnGotobornClick;
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick -= _OnBtnGotobornClick;
	}

	/// <summary>
	/// Enters the book module and requests navigation to this turn only when UpdateItem found it
	/// open. The player level is checked again at click time.
	/// </summary>
	private void _OnBtnGotobornClick(GameObject go)
	{
		if (isOk)
		{
			if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit)
			{
				Hint.Show(Basic.Managers.OTManager.Get("copy_open_limit", bt.chapter.chapter.levelLimit.ToString()));
				return;
			}
			BookModule.EnterIn(true);
			Facade.Instance.SendNotification("GOTO_TURN_CONTENT", new object[]{ bt.id, null});
			Audio.PlayClickOk();
		}
		else
		{
			Hint.Show(_levelNotOpen);
		}
	}
	
	public void UpdateItem(int p) //p is turn id
	{
		bt = BookManager.instance.GetBookTurn(p);
		if (bt != null)
		{
			// The chapter number shown is the last two digits of the chapter id. Example: id 1203
			// gives 3.
			desc.text = Basic.Managers.OTManager.Get("Hero_goods_des", new string[]{((bt.chapter.id % 100)).ToString().ToString(), bt.type == DotaType.Normal ? _normal : _elite});
			name.text = bt.turn.sname;
			if (bt.type == DotaType.Elite)
			{
				// Elite turns also require the related normal chapter to be passed, on top of the
				// previous chapter, the previous turn and the level limit.
				if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && 
				    BookManager.instance.IsRelatedNormalChapterPassed(bt.chapter) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
				{
					var turnData = BookManager.instance.GetTurnData(bt);
					// Without stored turn data the full daily maximum is shown. The Min keeps the
					// count at or below maxTimes.
					int remainingTimes = turnData != null ? Mathf.Min(bt.turn.maxTimes - turnData.wipe_times_today, bt.turn.maxTimes) : bt.turn.maxTimes;
					if (remainingTimes > 0)
					{
						sum.text = Basic.Managers.OTManager.Get("has_item_count_des_common", new string[]{remainingTimes.ToString(), bt.turn.maxTimes.ToString()});
					}
					else
					{
						sum.text = Basic.Managers.OTManager.Get("has_item_count_des", new string[]{"0", bt.turn.maxTimes.ToString()});
					}
					isOk = true;
				}
				else
				{
					sum.text = _notOpen;
					isOk = false;
				}
			}
			else
			{
				if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
				{
					sum.text = "";
					isOk = true;
				}
				else
				{
					sum.text = _notOpen;
					isOk = false;
				}
			}
		}
	}
}
