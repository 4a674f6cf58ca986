/*
 * Result panel shown after a PVP fight. It offers replay, OK and close buttons. The widgets come
 * from a lazily cached Layout_PVPFightRewardPanel. _Init hooks the three buttons and _Dispose
 * unhooks them. Each handler returns the panel's object to the Pool and then sends DOTA_OPERATION,
 * with DOTA_REPLAY or DOTA_EXIT as the notification type and no body.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

/// <summary>
/// PVPFight奖励面板
/// </summary>
public class PVPFightRewardPanel : Panel
{
	#region 变量

	#endregion

	#region Ui层
	
	 	private Layout_PVPFightRewardPanel _mLayout;
		/// <summary>
		/// The Layout component is looked up on first access and cached afterwards.
		/// </summary>
		private Layout_PVPFightRewardPanel _layout
		{
			get
			{
					if(_mLayout==null)
					{
							_mLayout = GetComponent<Layout_PVPFightRewardPanel>();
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

	public UIButton btnOK{
		get{
			return _layout.btnOK;
		}
	}
	public UIButton btnReplay{
		get{
			return _layout.btnReplay;
		}
	}

	public UIImageButton btnClose{
		get{
			return _layout.btnClose;
		}
	}

	public UILabel txtGold{
		get{
			return _layout.txtGold;
		}
	}
	public UILabel txtRound{
		get{
			return _layout.txtRound;
		}
	}
	public AudioSource audio {
		get {
			return _layout.audio;
		}
	}	
	#endregion

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK; 
		Pool.GetComponent<UIEventListener>(btnReplay).onClick += _OnClickBtnReplay;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
	}

	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK; 
		Pool.GetComponent<UIEventListener>(btnReplay).onClick -= _OnClickBtnReplay;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
	}

	private void _OnClickBtnReplay (GameObject go)
	{
		// The panel is recycled before the notification is sent, so it is already back in the Pool
		// when the replay operation is handled.
		Pool.Recycle (this.gameObject);
		//播放录像;
		Facade.Instance.SendNotification ("DOTA_OPERATION",null,"DOTA_REPLAY");		
	}

	private void _OnClickBtnOK(GameObject go)
	{
		// OK and close share _Exit, so both buttons behave the same.
		_Exit ();
	}

	private void _playAudio (bool isWin)
	{
		if (isWin) {						//游戏胜利。
			AudioClip clip = Resourcer.GetAudio ("FightVictory", 0);
		}
	}

	public void SetResult()
	{
	}

	private void _OnClickBtnClose (GameObject go)
	{
			_Exit ();
	}

	private void _Exit ()
	{
		// The object is recycled first, then DOTA_OPERATION is sent with DOTA_EXIT as its type.
		Pool.Recycle (this.gameObject);
		//退出战斗
		Facade.Instance.SendNotification ("DOTA_OPERATION",null,"DOTA_EXIT");
	}
}
