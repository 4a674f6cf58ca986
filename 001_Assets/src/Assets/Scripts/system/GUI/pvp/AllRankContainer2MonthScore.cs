/*
 * Fills the guild ranking tab from reply 21002. Awake resolves widgets by name, registers the
 * 21002 listener and then sends the request. OnDestroy removes that listener. A successful reply
 * sorts the other guilds, builds the list from them and updates the row for the player's own
 * guild, which can also raise a one-time rank tip. UpdateContent only posts the GUILD_RANK
 * notification through the facade and touches no widget itself.
 */
using System;
using UnityEngine;
using NetProtocol;
using Basic.Net.Protocol;
using Basic.Managers;
using PureMVC.Patterns;

public class AllRankContainer2MonthScore : MonoBehaviour
{
    UILabel _txtMyRank;
    UILabel _txtMyName;
    UISprite _imgMySpBest;
    UISprite _imgMyPlayerIcon;
    UISprite _imgBg;
    AsynPhalanx _phx2MonthScore;
    GameObject _goMyInfo;
    void Awake()
    {
        _InitReference();
        _InitListener();
    }
    void _InitListener()
    {
        ProtocolManager.AddListener<PtAction<NetProtocol.Guild_rankDown>>(21002, _OnGuildRank);
        ProtocolManager.instance.SendMessage(21002);
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Guild_rankDown>>(21002, _OnGuildRank);
    }
    void _InitReference()
    {
        var labs = GetComponentsInChildren<UILabel>(true);
        _txtMyRank = UIUtil.GetComponentByName<UILabel>(labs, "txtMyRank");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(labs, "txtMyName");
        var spr = GetComponentsInChildren<UISprite>(true);
        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(spr, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(spr, "imgMyPlayerIcon");
        _imgBg = UIUtil.GetComponentByName<UISprite>(spr, "imgBg");
        var contain = GetComponentsInChildren<AsynPhalanx>(true);
        _phx2MonthScore = UIUtil.GetComponentByName<AsynPhalanx>(contain, "phx2MonthScore");
        _goMyInfo = UIUtil.GetChildByName<Layout_PVPPlayerRankInfoItem>(gameObject, "myInfo").gameObject;
    }

    public void UpdateContent()
    {
        //@protocal=GUILD_RANK
        Facade.Instance.SendNotification("GUILD_RANK");
    }
    void ShowRank(Guild_rankDown down)
    {
        // This sorts the reply's array in place by ascending rank_index, so the list is built top
        // rank first.
        Array.Sort(down.others, (GuildRankItemInfo a, GuildRankItemInfo b) => { return a.rank_index.CompareTo(b.rank_index); });
        _phx2MonthScore.Build<AllRankPanel2MonthScoreItem, GuildRankItemInfo>(down.others.Length, 1, down.others);
        _UpdateMyRank(down);
    }
    void _UpdateMyRank(Guild_rankDown down)
    {
        // A guildId of 0 means the player has no guild, so the own row is hidden and no tip is
        // raised.
        if (down.myInfo.guildId == 0)
        {
            _goMyInfo.SetActive(false);
            return;
        }
        _goMyInfo.SetActive(true);
        // Ranks 1 to 3 show a medal and hide the number. Any other value, including 0 and
        // negatives, shows the number instead.
        if (down.myInfo.rank_index > 3 || down.myInfo.rank_index < 1)
        {
            _txtMyRank.gameObject.SetActive(true);
            _imgMySpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtMyRank.gameObject.SetActive(false);
            _imgMySpBest.gameObject.SetActive(true);
        }
        switch (down.myInfo.rank_index)
        {
            case 1:
                _imgMySpBest.spriteName = "gh02";
                break;
            case 2:
                _imgMySpBest.spriteName = "gh03";
                break;
            case 3:
                _imgMySpBest.spriteName = "gh04";
                break;
            default:
                break;
        }
        // The text is set even when the label is hidden, so it is already correct if a later reply
        // unhides it.
        _txtMyRank.text = down.myInfo.rank_index <= 0 ? OTManager.Get("guild_no") : down.myInfo.rank_index.ToString();
        _txtMyName.text = down.myInfo.guild_name;
        _imgMyPlayerIcon.spriteName = down.myInfo.icon;
        // An isRead of 0 marks the result as not yet seen, which is when the tip is shown.
        if (down.isRead == 0 && down.myInfo.guildId != 0)
        {
            // A rank_index of 3 or lower opens the top-three tips panel with the whole reply.
            // Higher ranks get a short hint with rank_index substituted into the message.
            if (down.myInfo.rank_index <= 3)
            {
                _ShowMyGuildRankTipsPanel(down);
            }
            else
            {
                //@description=恭喜您当前的贡献度排行已经上升了%v1名
                Hint.Show(OTManager.Get("pvp_rank_up", down.myInfo.rank_index.ToString()));
            }
        }
    }
    void _ShowMyGuildRankTipsPanel(Guild_rankDown down)
    {
        Pool.GetUI<GuildContributeRankTop3TipsPanel>("GUI_GuildContributeRankTop3TipsPanel").UpdateContent(down);
    }
    void _OnGuildRank(int errCodde, Guild_rankDown down)
    {
        if (errCodde == 0)
        {
            ShowRank(down);
        }
    }
}
