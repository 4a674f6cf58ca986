/*
 * One opponent row in the PVP list. UpdatePVPPlayerInfo stores the server's Player_list_hero and
 * copies its icon, name, power, level and rank into labels. Clicking the icon requests that
 * player's details from PVPProxy and opens the player-info panel with a Player_list built from the
 * stored entry. Clicking challenge checks that a defence team is saved, records the opponent id on
 * the proxy and sends CHECK_CHALLENGE_TIME. The click handlers are added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using Holoville.HOTween;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using MSG = NetProtocol;
public class PVPPlayerInfoItem : MonoBehaviour {

    private Layout_PVPPlayerInfoItem _mLayout;
    
    private Layout_PVPPlayerInfoItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPPlayerInfoItem>();
            }
            return _mLayout;
        }
    }

    public UISprite playerIcon { get { return _layout.playerIcon; } }
    public UILabel txtplayerName { get { return _layout.txtplayerName; } }
    public UILabel txtplayerFightPower { get { return _layout.txtplayerFightPower; } }

    public UILabel txtplayerLevel { get { return _layout.txtplayerLevel; } }
    public UILabel txtplayerRank { get { return _layout.txtplayerRank; } }
    public UIButton challengeBtn { get { return _layout.challengeBtn; } }

    private long _player_Id;
    /// <summary>
    /// Set only by UpdatePVPPlayerInfo, and the icon click reads it, so the row must be filled
    /// before it can be clicked.
    /// </summary>
    private MSG.Player_list_hero _playerListInfo;

    /// <summary>
    /// Fetched from the facade on every access instead of being cached.
    /// </summary>
    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }
    // Use this for initialization
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick += _OnBtnPlayerImageClick;
        Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick += _OnBtnChallengeClick;;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(playerIcon.gameObject).onClick -= _OnBtnPlayerImageClick;
        Pool.GetComponent<UIEventListener>(challengeBtn.gameObject).onClick -= _OnBtnChallengeClick; ;
        _playerListInfo = null;
    }

    void _OnBtnPlayerImageClick(GameObject go)
    {
        Audio.PlayClickOk();
        // The detail request goes out before the show notification. The panel receives a new
        // Player_list holding the stored row's summary fields.
        proxy.GetPlayerInfo(_playerListInfo.player_id);
        Facade.Instance.SendNotification("SHOW_PVP_PLAYERINFO_PANEL", new MSG.Player_list
        {
            nickname = _playerListInfo.nickname,
            player_id = _playerListInfo.player_id,
            player_level = _playerListInfo.player_level,
            playerIcon = _playerListInfo.playerIcon,
            power = _playerListInfo.power,
            rank = _playerListInfo.rank,
            win_count = _playerListInfo.win_count,
        });
    }

    void _OnBtnChallengeClick(GameObject go)
    {
        Audio.PlayClickOk();
        // If the team saved in player prefs under (2, 0) is empty, the no-defence-team hint is
        // shown and nothing is sent.
        if (HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0).Count == 0)
        {
            Hint.Show(Basic.Managers.OTManager.Get("PVP_no_pvp_defend_team"));
            return;
        }
        // CHECK_CHALLENGE_TIME carries no body, so the chosen opponent is passed only through
        // proxy.currentChallengePlayerId.
        proxy.currentChallengePlayerId = _player_Id;
        Facade.Instance.SendNotification("CHECK_CHALLENGE_TIME");
    }

    public void UpdatePVPPlayerInfo(MSG.Player_list_hero playerinfo)
    {
        _playerListInfo = playerinfo;
        playerIcon.spriteName = playerinfo.playerIcon.ToString();
        txtplayerName.text = playerinfo.nickname;
        txtplayerFightPower.text = playerinfo.power.ToString();
        txtplayerLevel.text = playerinfo.player_level.ToString();
        txtplayerRank.text = playerinfo.rank.ToString();
        _player_Id = playerinfo.player_id;
    }


}
