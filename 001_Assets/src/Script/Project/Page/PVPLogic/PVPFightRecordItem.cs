/*
 * Fills one row of the PVP fight history from a Get_Fight_RecordDown: result sprite, opponent
 * icon, name and level, rank change, and a relative fight time. Widgets come from a lazily cached
 * Layout_PVPFightRecordItem. Assigning data redraws the row, storing the fight record id and the
 * row's position in PVPProxy.get_Fight_RecordDown. The two button handlers, wired in Awake, use
 * those stored values: one requests the replay record and the other passes the id to the
 * world-or-guild share panel.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;

public class PVPFightRecordItem:MonoBehaviour,IAsynPhalanxItem<Get_Fight_RecordDown>
{

		#region 常量
		private const string WIN = "Victory";
		private const string LOSE = "Failed";
		private const string RANK_DOWN = "Arrow_Down";
		private const string RANK_UP = "Arrow_Up";
		/// <summary>
		/// Seconds per day, hour and minute, used to bucket the elapsed time since the fight.
		/// </summary>
		private const int SECONDOFDAY = 86400;
		private const int SECONDOFHOUR = 3600;
		private const int SECONDOFMINUTE = 60;
		#endregion

		#region 变量
		private long _fightRecordId;
		private Get_Fight_RecordDown _data;
		private int _index;
		#endregion


	#region Ui层
	private Layout_PVPFightRecordItem _mLayout;
	/// <summary>
	/// The Layout component is fetched on first use and then cached. The first widget access in
	/// Awake is what resolves it.
	/// </summary>
	private Layout_PVPFightRecordItem _layout
	{
		get
		{
			if(_mLayout==null)
			{
				_mLayout = GetComponent<Layout_PVPFightRecordItem>();
			}
			return _mLayout;
		}
	}
	#endregion

	#region Getter
	public PVPProxy proxy{
		get{
			return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
		}
	}
	public UISprite pngFightResult{
		get{
			return _layout.pngFightResult;
		}
	}
	public UISprite pngPlayerIcon{
		get{
			return _layout.pngPlayerIcon;
		}
	}
	public UILabel txtPlayerName{
		get{
			return _layout.txtPlayerName;
		}
	}
	public UILabel txtPlayerlevel{
		get{
			return _layout.txtPlayerlevel;
		}
	}
	public UILabel txtPlayerFightTime{
		get{
			return _layout.txtPlayerFightTime;
		}
	}
	public UILabel txtPlayerRankChange{
		get{
			return _layout.txtPlayerRankChange;
		}
	}
	public UISprite pngPlayerRankChange{
		get{
			return _layout.pngPlayerRankChange;
		}
	}
	public UIButton btnSelectRecord{
		get{
			return _layout.btnSelectRecord;
		}
	}

	public UIButton btnShare{
		get{
			return _layout.btnShare;
		}
	}

	public Get_Fight_RecordDown data{
		get{
			return _data;
		}
		set{
			if (_data!=value) {
				_data = value;
			}
			
			if (_data!=null) {
				UpdatePVPFightRecordItem (_data);
			}
		}
	}

	#endregion

		private void Awake ()
		{
				Pool.GetComponent<UIEventListener> (btnSelectRecord).onClick += _OnClickFightRecord;
				Pool.GetComponent<UIEventListener> (btnShare).onClick += _OnClickShare;

		}

		private void OnDestroy ()
		{
				Pool.GetComponent<UIEventListener> (btnSelectRecord).onClick -= _OnClickFightRecord;
				Pool.GetComponent<UIEventListener> (btnShare).onClick -= _OnClickShare;
		}

		private void _OnClickShare (GameObject go)
		{
			Audio.PlayClickOk();
		// The share panel gets this row's fight id, and the proxy records this row's index in the
		// fight record array.
		Pool.GetUI("GUI_SeletcWorldOrGuildPanel").GetComponent<WorldOrGuildPanel>().GetFightId(_fightRecordId);
		proxy.index = _index;
		}

		private void _OnClickFightRecord (GameObject go)
		{
			Audio.PlayClickOk();
				// The notification body is the fight record id captured by the last
				// UpdatePVPFightRecordItem call.
				Facade.Instance.SendNotification ("REQUEST_PVP_RECORD",_fightRecordId);
		}

		public void UpdatePVPFightRecordItem (Get_Fight_RecordDown down)
		{
				this._fightRecordId = down.fightRecordId;
				// Only win_or_lose equal to 1 counts as a win. Any other value shows the loss
				// sprite.
				this.pngFightResult.spriteName = down.win_or_lose == 1 ? WIN : LOSE;
				this.pngPlayerIcon.spriteName = down.player_icon.ToString ();
				this.txtPlayerName.text = down.player_name;
				this.txtPlayerlevel.text = down.player_level.ToString ();
				// The index is found by matching fightRecordId in the proxy's array.
				// Array.FindIndex yields -1 when no record matches.
				this._index = Array.FindIndex (proxy.get_Fight_RecordDown,
		                       delegate(Get_Fight_RecordDown item) {
						return item.fightRecordId == down.fightRecordId;
				});
				// A zero rank change hides both the number and the arrow.
				if (down.rank_change == 0) {
						this.txtPlayerRankChange.gameObject.SetActive (false);
						this.pngPlayerRankChange.gameObject.SetActive (false);
				} else {
						this.txtPlayerRankChange.gameObject.SetActive (true);
						this.txtPlayerRankChange.text = down.rank_change.ToString ();
						this.pngPlayerRankChange.gameObject.SetActive (true);
						// The arrow direction follows win_or_lose, not the sign of rank_change.
						this.pngPlayerRankChange.spriteName = down.win_or_lose == 1 ? RANK_UP : RANK_DOWN;
				}
				int intervalSeconds = (int)TimeManager.instance.GetTimeInterval (down.fight_time);
				// A negative interval, meaning a fight time after the current time, is clamped to
				// 0.
				intervalSeconds = intervalSeconds >= 0 ? intervalSeconds : 0;
				// Integer division picks the coarsest unit that is at least 1. Under 60 seconds
				// shows pvp_time1 with no number. Otherwise the text shows minutes, hours or days.
				// For example, 5000 seconds gives 83 minutes and 1 hour but 0 days, so it shows 1
				// hour.
				if (intervalSeconds / SECONDOFMINUTE <= 0) {
						this.txtPlayerFightTime.text = OTManager.Get ("pvp_time1");
				} else if (intervalSeconds / SECONDOFHOUR <= 0) {
						this.txtPlayerFightTime.text = OTManager.Get ("PVP_pvp_time2",
			                                             (intervalSeconds / SECONDOFMINUTE).ToString ());
				} else if (intervalSeconds / SECONDOFDAY <= 0) {
						this.txtPlayerFightTime.text = OTManager.Get ("PVP_pvp_time3",
			                                             ((intervalSeconds / SECONDOFHOUR)).ToString ());
				} else {
						this.txtPlayerFightTime.text = OTManager.Get ("PVP_pvp_time4",
			                                             ((intervalSeconds / SECONDOFDAY)).ToString ());
				}
		}

}
