/*
 * Fills the PVP ranking tab with the ranked player list and a summary row for the local player,
 * all read from the shared PVPProxy. Awake resolves the child widgets by name, sends request 21004
 * and listens for its reply. OnDestroy drops that listener. A successful reply refreshes only the
 * player's own row, and it reads proxy.pvp_player_down rather than the reply argument, so the row
 * shows whatever the proxy holds when this listener runs. UpdateContent rebuilds the list as well
 * as the row.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class AllRankContainer1PVP : MonoBehaviour
{
    UILabel _txtMyRank;
    UILabel _txtMyLevel;
    UILabel _txtMyName;
    UILabel _txtPvpInfo;
    UILabel _txtYesterday;
    UISprite _imgMySpBest;
    UISprite _imgMyPlayerIcon;
    UISprite _imgUp;
    UISprite _imgDown;
    UISprite _imgBg;
    AsynPhalanx _phx1PvP;

    /// <summary>
    /// The proxy is looked up on every access rather than cached.
    /// </summary>
    public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }
    void Awake()
    {
        _InitReference();
        _InitSendMessage();
    }
    void OnDestroy()
    {
        // Without this, a reply arriving after the tab is destroyed would still call into its
        // destroyed widgets.
        ProtocolManager.instance.RemoveProtocolListent<PtAction<Pvp_player_infoDown>>(21004, _OnPvpInfoDown);
    }
    void _InitSendMessage()
    {
        ProtocolManager.instance.SendMessage(21004);
        ProtocolManager.instance.AddProtocolListent<PtAction<Pvp_player_infoDown>>(21004, _OnPvpInfoDown);
    }

    void _OnPvpInfoDown(int errCode, Pvp_player_infoDown down)
    {
        if (errCode == 0)
        {
            _UpdateMyselfInfo();
        }
    }

    void _InitReference()
    {
        var labs = GetComponentsInChildren<UILabel>(true);

        _txtMyRank = UIUtil.GetComponentByName<UILabel>(labs, "txtMyRank");
        _txtMyLevel = UIUtil.GetComponentByName<UILabel>(labs, "txtMyLevel");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(labs, "txtMyName");
        _txtPvpInfo = UIUtil.GetComponentByName<UILabel>(labs, "txtPvpInfo");
        _txtYesterday = UIUtil.GetComponentByName<UILabel>(labs, "txtYesterday");
        var spr = GetComponentsInChildren<UISprite>(true);

        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(spr, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(spr, "imgMyPlayerIcon");
        _imgUp = UIUtil.GetComponentByName<UISprite>(spr, "imgUp");
        _imgDown = UIUtil.GetComponentByName<UISprite>(spr, "imgDown");
        _imgBg = UIUtil.GetComponentByName<UISprite>(spr, "imgBg");

        var contain = GetComponentsInChildren<AsynPhalanx>(true);

        _phx1PvP = UIUtil.GetComponentByName<AsynPhalanx>(contain, "phx1PvP");
    }

    public void UpdateContent()
    {
        if (proxy.player_RankDown != null)
        {
            // The proxy has already sorted rank_player_list by ascending rank when it stored it.
            // If there is no rank data yet, the list is skipped but the own row is still
            // refreshed.
            int items = proxy.player_RankDown.rank_player_list.Length;
            _phx1PvP.Build<AllRankPanelPVPItem, Player_list>(items, 1, proxy.player_RankDown.rank_player_list);
        }
        _UpdateMyselfInfo();
    }

    void _UpdateMyselfInfo()
    {
        if (proxy.pvp_player_down != null)
        {
            // A positive diff means the rank number grew, so the player fell. For example, rank 12
            // against last_rank 8 gives 4, which shows the down arrow and "4". Rank 5 against
            // last_rank 9 gives -4, which shows the up arrow and "4".
            int diff = proxy.pvp_player_down.pvp_rank - proxy.pvp_player_down.last_rank;
            // An unranked player (rank 0) has diff forced to 0, so the up arrow shows with "0".
            if (proxy.pvp_player_down.pvp_rank == 0)
            {
                diff = 0;
            }
            if (diff > 0)
            {
                _imgUp.gameObject.SetActive(false);
                _imgDown.gameObject.SetActive(true);
            }
            else
            {
                _imgUp.gameObject.SetActive(true);
                _imgDown.gameObject.SetActive(false);
            }
            _txtYesterday.text = Math.Abs(diff).ToString();


            // A rank of 0 or below shows the localized guild_no text instead of a number.
            _txtMyRank.text = proxy.pvp_player_down.pvp_rank <= 0 ? OTManager.Get("guild_no") : proxy.pvp_player_down.pvp_rank.ToString();

            _txtMyLevel.text = PlayerManager.instance.player.playerLevel.ToString();
            _txtMyName.text = PlayerManager.instance.player.playerName;
            //@description=我的排名
            _txtPvpInfo.text = OTManager.Get("PVP_pvp_rank_info", _txtMyRank.text);

            _imgMyPlayerIcon.spriteName = PlayerManager.instance.player.playerIcon + string.Empty;

            // Ranks 1 to 3 get a medal sprite and an empty rank label. Any other rank clears the
            // sprite and restores the text set above.
            switch (proxy.pvp_player_down.pvp_rank)
            {
                case 1:
                    _imgMySpBest.spriteName = "gh02";
                    _txtMyRank.text = string.Empty;
                    break;
                case 2:
                    _imgMySpBest.spriteName = "gh03";
                    _txtMyRank.text = string.Empty;
                    break;
                case 3:
                    _imgMySpBest.spriteName = "gh04";
                    _txtMyRank.text = string.Empty;
                    break;
                default:
                    _imgMySpBest.spriteName = string.Empty;
                    _txtMyRank.text = proxy.pvp_player_down.pvp_rank <= 0 ? OTManager.Get("guild_no") : proxy.pvp_player_down.pvp_rank.ToString();
                    break;
            }
        }
    }
}
