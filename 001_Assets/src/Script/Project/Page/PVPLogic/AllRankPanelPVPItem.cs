/*
 * Fills one PVP ranking row from a Player_list and opens the player's details when the row is
 * clicked. Awake resolves the widgets by name, and assigning data redraws the row through
 * UpdatePlayerRankInfo. The click handler, attached in Start, uses the stored row data both for a
 * PVPProxy request and as the body of a notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;

/// <summary>
/// 排名Item
/// </summary>
public class AllRankPanelPVPItem: MonoBehaviour, IAsynPhalanxItem<Player_list>
{
		#region Ui构件
		/// <summary>
		/// The _txt rank.
		/// </summary>
		private UILabel _txtRank;
		/// <summary>
		/// The _txt level.
		/// </summary>
		private UILabel _txtLevel;
		/// <summary>
		/// The _txt name.
		/// </summary>
		private UILabel _txtName;
		/// <summary>
		/// The _img best.
		/// </summary>
		private UISprite _imgSpBest;
		/// <summary>
		/// The _player ico.
		/// </summary>
		private UISprite _imgPlayerIco;
		/// <summary>
		/// The _img bg.
		/// </summary>
		private UISprite _imgBg;

		private Player_list _playerRankInfo;
		#endregion

		#region Getter&Setter
			/// <summary>
			/// The proxy is looked up from the Facade on every access rather than cached.
			/// </summary>
			public PVPProxy proxy{
				get{
					return Facade.Instance.RetrieveProxy(PVPProxy.NAME)as PVPProxy;
				}
			}
		#endregion
		#region 生命周期
		// Use this for initialization
		void Awake ()
		{
				_InitReference ();
		}

		private void _InitReference ()
		{
					
			_txtRank = UIUtil.GetChildByName<UILabel> (this.gameObject, "txtRank");
			_txtLevel = UIUtil.GetChildByName<UILabel> (this.gameObject, "txtLevel");
			_txtName = UIUtil.GetChildByName<UILabel> (this.gameObject, "txtName");
			_imgSpBest = UIUtil.GetChildByName<UISprite> (this.gameObject, "imgSpBest");
			_imgPlayerIco = UIUtil.GetChildByName<UISprite> (this.gameObject, "imgPlayerIco");
			_imgBg = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgBg");
		}
		public Player_list data{
			get{
				return _playerRankInfo;
			}
			set{
				// A non-null value always redraws, even when it is the same reference. Null only
				// clears the stored row.
				if (_playerRankInfo!=value) {
					_playerRankInfo = value;
				}
				
				if (_playerRankInfo!=null) {
					UpdatePlayerRankInfo (_playerRankInfo);
				}
			}
		}
		public void UpdatePlayerRankInfo (Player_list playerRankInfo)
		{
				// The row is stored again here, so a direct call to this method also updates what
				// the click handler sends.
				this._playerRankInfo = playerRankInfo;
				this._txtName.text = playerRankInfo.nickname;
				this._imgPlayerIco.spriteName = playerRankInfo.playerIcon.ToString ();
		
				// Ranks 1 to 3 show a badge sprite and an empty rank label. Visibility is handled
				// by emptying text or sprite, not by SetActive.
				switch (playerRankInfo.rank) {
				case 1:
						this._imgSpBest.spriteName = "gh02";
					this._txtRank.text = string.Empty;
					_imgBg.spriteName = "gh25";
						break;
				case 2:
						this._imgSpBest.spriteName = "gh03";
					this._txtRank.text = string.Empty;
					_imgBg.spriteName = "gh24";
						break;
				case 3:
						this._imgSpBest.spriteName = "gh04";
					this._txtRank.text = string.Empty;
					_imgBg.spriteName = "gh23";
						break;
				// Other ranks clear the badge and format the rank into the text under key
				// PVP_pvp_rank_list. For example, rank 15 passes "15".
				default:
					this._imgSpBest.spriteName = string.Empty;
					this._txtRank.text = OTManager.Get("PVP_pvp_rank_list",playerRankInfo.rank.ToString());
					_imgBg.spriteName = "gh22";
						break;
				}
				this._txtLevel.text = playerRankInfo.player_level.ToString ();
		}

		void Start ()
		{
				Pool.GetComponent<UIEventListener> (this.gameObject).onClick += _OnPVPPlayerRankInfoItemClick;
		}

		void OnDestroy ()
		{
				Pool.GetComponent<UIEventListener> (this.gameObject).onClick -= _OnPVPPlayerRankInfoItemClick;
				// The row reference is dropped after the listener is removed.
				_playerRankInfo = null;
		}
		#endregion

		/// <summary>
		/// This expects data to have been assigned. It passes player_id to the proxy request and
		/// the whole row as the SHOW_PVP_PLAYERINFO_PANEL body.
		/// </summary>
		private void _OnPVPPlayerRankInfoItemClick (GameObject go)
		{
			Audio.PlayClickOk();
			proxy.GetPlayerInfo(_playerRankInfo.player_id);
				Facade.Instance.SendNotification ("SHOW_PVP_PLAYERINFO_PANEL",_playerRankInfo);
		}
}
