/*
 * Shows the guild robbed-resources ranking. Awake caches widgets by child name, registers a
 * handler for protocol 21012 and sends a 21012 request with no body. UpdateContent, called when
 * the tab is chosen, posts a GUILD_RANK PureMVC notification instead. On a successful reply,
 * ShowRank sorts the guild entries by rank, builds the list rows, then fills the own-guild row.
 * That row's slider is scaled against the top guild's robbedRes, which is kept in GuildManager.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

public class AllRankContainer4GuildRank : MonoBehaviour
{
    private UILabel _txtMyHurt;

    private UILabel _txtMyRank;

    private UILabel _txtMyName;

    private UISprite _imgMySpBest;

    private UISprite _imgMyPlayerIcon;

    private UISprite _imgBg;

    private AsynPhalanx _phx4GuildRank;

    private GameObject _goMyInfo;

    private UISlider _mySlider;

    private Guild_player_rankDown _firstRecord;

    void Awake()
    {
        _InitReference();

        _InitListener();
    }

    void _InitReference()
    {
        var labels = GetComponentsInChildren<UILabel>(true);

        _txtMyHurt = UIUtil.GetComponentByName<UILabel>(labels, "txtMyHurt");
        _txtMyRank = UIUtil.GetComponentByName<UILabel>(labels, "txtMyRank");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(labels, "txtMyName");

        var sprs = GetComponentsInChildren<UISprite>(true);

        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(sprs, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(sprs, "imgMyPlayerIcon"); 
        _imgBg = UIUtil.GetComponentByName<UISprite>(sprs, "imgMyBg");

        var phxs = GetComponentsInChildren<AsynPhalanx>(true);

        _phx4GuildRank = UIUtil.GetComponentByName<AsynPhalanx>(phxs, "phx4GuildRank");

        var slds = GetComponentsInChildren<UISlider>(true);

        _mySlider = UIUtil.GetComponentByName<UISlider>(slds, "mySlider");

        // The own-guild block is the child named myInfo. It is hidden whenever the reply's guildId
        // is 0.
        _goMyInfo = UIUtil.GetChildByName<Layout_PVPPlayerRankInfoItem>(gameObject, "myInfo").gameObject;
    }

    void _InitListener()
    {
        ProtocolManager.AddListener<PtAction<GuildRobbedResourcesRankDown>>(21012, _OnGuildRank);
        ProtocolManager.instance.SendMessage(21012, null);
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<GuildRobbedResourcesRankDown>>(21012, _OnGuildRank);
    }

    internal void UpdateContent()
    {
        Facade.Instance.SendNotification("GUILD_RANK");
    }

    private void ShowRank(GuildRobbedResourcesRankDown down)
    {
        // Sorts ascending by rankIndex in place before building. Unlike the personal view, Build
        // runs even for an empty array.
        Array.Sort(down.others, (a, b) => a.rankIndex.CompareTo(b.rankIndex));

        _phx4GuildRank.Build<AllRankPanel4GuildRankItem, GuildRobbedResourcesRankItemInfo>(down.others.Length, 1, down.others);
        
        _UpdateMyRank(down);
    }

    private void _UpdateMyRank(GuildRobbedResourcesRankDown down)
    {
        // A guildId of 0 hides the block and skips every update below, so label and slider values
        // from an earlier reply stay on the hidden widgets.
        if (down.myInfo.guildId == 0)
        {
            _goMyInfo.SetActive(false);
            return;
        }
        
        _goMyInfo.SetActive(true);

        GuildRobbedResourcesRankItemInfo firstRecord = Array.Find(down.others, (a) => a.rankIndex == 1);

        // Without a rank-1 entry the maximum falls back to 100. A rank-1 entry with robbedRes 0 is
        // caught by the zero check further down.
        GuildManager.instance.guildRankMaxRobbedRes = firstRecord == null ? 100 : firstRecord.robbedRes;

        // Also resets the personal-ranking maximum shared with AllRankContainer3PersionalRank when
        // it is 0. The slider here uses guildRankMaxRobbedRes, not this value.
        if (GuildManager.instance.playerRankMaxRobbedRes == 0)
        {
            GuildManager.instance.playerRankMaxRobbedRes = 100;
        }

        // Ranks 1–3 get a badge sprite and every other rank gets the text label. A rank of 0 or
        // below reads as the localized guild_no text.
        if (down.myInfo.rankIndex > 3 || down.myInfo.rankIndex < 1)
        {
            _txtMyRank.gameObject.SetActive(true);

            _imgMySpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtMyRank.gameObject.SetActive(false);

            _imgMySpBest.gameObject.SetActive(true);
        }

        switch (down.myInfo.rankIndex)
        {
            case 1:
                _imgMySpBest.spriteName = AllRankPanel.FIRSTSP;
                break;
            case 2:
                _imgMySpBest.spriteName = AllRankPanel.SECONDSP;
                break;
            case 3:
                _imgMySpBest.spriteName = AllRankPanel.THIRDSP;
                break;
            default :
                break;
        }

        _txtMyRank.text = down.myInfo.rankIndex <= 0 ? OTManager.Get("guild_no") : down.myInfo.rankIndex.ToString();
        _txtMyName.text = down.myInfo.guildName;

        _imgMyPlayerIcon.spriteName = down.myInfo.icon;
        _txtMyHurt.text = down.myInfo.robbedRes.ToString();

        if (GuildManager.instance.guildRankMaxRobbedRes == 0)
        {
            GuildManager.instance.guildRankMaxRobbedRes = 100;
        }

        // Example: robbedRes 400 with the top guild at 1600 gives 0.25.
        _mySlider.value = (float)down.myInfo.robbedRes / (float)GuildManager.instance.guildRankMaxRobbedRes;
    }

    /// <summary>
    /// Only errCode 0 updates the view; any other code leaves it unchanged.
    /// </summary>
    void _OnGuildRank(int errCode, GuildRobbedResourcesRankDown down)
    {
       if(errCode == 0)
        {
            ShowRank(down);
        }
    }
}
