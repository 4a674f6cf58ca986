/*
 * Shows the guild activity ranking. Awake caches widgets by child name and registers a handler for
 * protocol 21013, but sends no request itself. UpdateContent only posts a GUILD_ACTIVITY_RANK
 * PureMVC notification, so the view changes only when a 21013 reply reaches _OnGuildActivityRank.
 * A reply with errCode 0 is sorted by rank and built into rows of
 * AllRankContainer5ActivityRankItem, and its myInfo fills the own-guild block.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

public class AllRankContainer5ActivityRank : MonoBehaviour
{
    //我的帮派活跃度显示

    private UILabel _txtCRank;

    private UILabel _txtCName;

    private UISprite _imgCSpBest;

    private UISprite _imgCBg;

    private UISprite _imgCPlayerIco;

    private UISprite _imgCPlayerIcon_Frame;

    private UISprite _imgCSpritebg;

    private UILabel _txtCActivity;

    private AsynPhalanx _phx5ActivityRank;

    private UISlider _mySlider;

    private Guild_rankDown _data;

    private GameObject _goMyInfo;

    void Awake()
    {
        _InitReference();

        _InitListener();
    }

    void _InitReference()
    {
        _txtCRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtCRank", true);

        _txtCName = UIUtil.GetChildByName<UILabel>(gameObject, "txtCName", true);

        _txtCActivity = UIUtil.GetChildByName<UILabel>(gameObject, "txtCActivity", true);

        _imgCSpBest = UIUtil.GetChildByName<UISprite>(gameObject, "imgCSpBest", true);

        _imgCBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgCBg", true);

        _imgCPlayerIco = UIUtil.GetChildByName<UISprite>(gameObject, "imgCPlayerIco", true);

        _imgCPlayerIcon_Frame = UIUtil.GetChildByName<UISprite>(gameObject, "imgCPlayerIcon_Frame", true);

        _imgCSpritebg = UIUtil.GetChildByName<UISprite>(gameObject, "imgCSpritebg", true);

        // The list is found as the child named Container.
        _phx5ActivityRank = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "Container", true);

        _goMyInfo = UIUtil.GetChildByName<Transform>(gameObject, "myInfo", true).gameObject;
    }

    void _InitListener()
    {
        Log.Debug("_________OnGuildActivityRank add");
        ProtocolManager.AddListener<PtAction<Guild_rankDown>>(21013, _OnGuildActivityRank);
    }

    void _ShowRank(Guild_rankDown down)
    {
        // Sorts in place by rank_index ascending. An empty array skips Build, keeping rows from an
        // earlier reply, but the own-guild block is still updated.
        Array.Sort(down.others, (a, b) => a.rank_index.CompareTo(b.rank_index));

        if (down.others.Length > 0)
        {
            _phx5ActivityRank.Build<AllRankContainer5ActivityRankItem, GuildRankItemInfo>(down.others.Length, 1, down.others);
        }
        _UpdateContent(down);
    }

    /// <summary>
    /// Debug logs record the error code of every reply. Any non-zero code leaves the view
    /// unchanged.
    /// </summary>
    void _OnGuildActivityRank(int errCode, Guild_rankDown down = null)
    {
        Log.Debug("_OnGuildActivityRank ___errcode = " + errCode);

        if (errCode == 0)
        {
            _ShowRank(down);
        }
        else
        {
        }
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<Guild_rankDown>>(21013, _OnGuildActivityRank);
    }

    void _UpdateContent(Guild_rankDown down)
    {
        // The reply is stored in _data before the guildId check, so it is kept even when the block
        // is hidden.
        _data = down;

        if (down.myInfo.guildId == 0)
        {
            _goMyInfo.SetActive(false);
            return;
        }
        
        _goMyInfo.SetActive(true);

        // Ranks 1–3 swap the number label for a badge sprite. The label text below is the plain
        // number for any rank, 0 included.
        if (_data.myInfo.rank_index > 3 || _data.myInfo.rank_index < 1)
        {
            _txtCRank.gameObject.SetActive(true);

            _imgCSpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtCRank.gameObject.SetActive(false);

            _imgCSpBest.gameObject.SetActive(true);
        }

        switch (_data.myInfo.rank_index)
        {
            case 1:
                _imgCSpBest.spriteName = AllRankPanel.FIRSTSP;
                break;
            case 2:
                _imgCSpBest.spriteName = AllRankPanel.SECONDSP;
                break;
            case 3:
                _imgCSpBest.spriteName = AllRankPanel.THIRDSP;
                break;
            default:
                break;
        }

        _txtCRank.text = _data.myInfo.rank_index + "";
        _txtCName.text = _data.myInfo.guild_name;
        // The activity text is the localized guild_activity_value prefix followed directly by
        // myInfo.others.
        _txtCActivity.text = OTManager.Get("guild_activity_value") + _data.myInfo.others + "";

        _imgCPlayerIco.spriteName = _data.myInfo.icon;
    }

    /// <summary>
    /// Called by the panel's tab handler. It only posts the notification and does not touch the
    /// widgets.
    /// </summary>
    internal void UpdateContent()
    {
        Facade.Instance.SendNotification("GUILD_ACTIVITY_RANK");
    }
}
