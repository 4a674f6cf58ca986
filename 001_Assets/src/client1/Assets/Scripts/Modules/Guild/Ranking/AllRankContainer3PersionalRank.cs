/*
 * Shows the guild's personal ranking. On wake it looks up its child widgets by name, registers a
 * handler for protocol 21003 and immediately sends that request. A successful reply fills the
 * viewer's own row and builds one list entry per ranked player. The first-place player's
 * snatch_res is stored on GuildManager and used as the full-scale value of the viewer's progress
 * slider. The handler is unregistered in OnDestroy.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

public class AllRankContainer3PersionalRank : MonoBehaviour
{
    private UILabel _txtMyHurt;

    private UILabel _txtMyRank;

    private UILabel _txtMyLevel;

    private UILabel _txtMyName;

    private UISprite _imgMySpBest;

    private UISprite _imgMyPlayerIcon;

    private UISprite _imgBg;

    private UISlider _mySlider;

    private AsynPhalanx _phx3PersionalRank;

    private GuildPlayerRankItemInfo _firstRecord;

    void Awake()
    {
        // Widget references are looked up before the request is sent, because the reply handler
        // writes to these fields.
        _InitReference();

        _InitListener();
    }

    void _InitListener()
    {
        ProtocolManager.AddListener<PtAction<Guild_player_rankDown>>(21003, _OnGuildPlayerRank);
        ProtocolManager.instance.SendMessage(21003, null);
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener<PtAction<Guild_player_rankDown>>(21003, _OnGuildPlayerRank);
    }

    void _InitReference()
    {
        var labels = GetComponentsInChildren<UILabel>(true);

        _txtMyHurt = UIUtil.GetComponentByName<UILabel>(labels, "txtMyHurt");
        _txtMyRank = UIUtil.GetComponentByName<UILabel>(labels, "txtMyRank");
        _txtMyLevel = UIUtil.GetComponentByName<UILabel>(labels, "txtMyLevel");
        _txtMyName = UIUtil.GetComponentByName<UILabel>(labels, "txtMyName");

        var sprs = GetComponentsInChildren<UISprite>(true);

        _imgMySpBest = UIUtil.GetComponentByName<UISprite>(sprs, "imgMySpBest");
        _imgMyPlayerIcon = UIUtil.GetComponentByName<UISprite>(sprs, "imgMyPlayerIcon"); 
        _imgBg = UIUtil.GetComponentByName<UISprite>(sprs, "imgMyBg");

        var phxs = GetComponentsInChildren<AsynPhalanx>(true);

        _phx3PersionalRank = UIUtil.GetComponentByName<AsynPhalanx>(phxs, "phx3PersionalRank");

        var slds = GetComponentsInChildren<UISlider>(true);

        _mySlider = UIUtil.GetComponentByName<UISlider>(slds, "mySlider");
    }

    public void UpdateContent()
    {
    }

    public void ShowRank(Guild_player_rankDown data)
    {
        if (data != null)
        {
            GuildPlayerRankItemInfo firstRecord = Array.Find(data.others, (a) => a.rank_index == 1);

            // The rank-1 record's snatch_res becomes the shared maximum. It is 0 when no record
            // has rank_index 1.
            GuildManager.instance.playerRankMaxRobbedRes = firstRecord == null ? 0 : firstRecord.snatch_res;

            _UpdateMyInfo(data);

            // The array is sorted only after the Find, into ascending rank_index, so the list
            // shows ranks 1, 2, 3 and so on in order.
            Array.Sort(data.others, (a, b) => a.rank_index.CompareTo(b.rank_index));

            if(data.others.Length > 0)
            {
                // Builds one item per sorted record. Nothing is built when the list is empty.
                _phx3PersionalRank.Build<AllRankPanel3PersionalRankItem, GuildPlayerRankItemInfo>(data.others.Length, 1, data.others);
            }
        }
    }

    void _UpdateMyInfo(Guild_player_rankDown data)
    {
        _txtMyHurt.text = data.myInfo.snatch_res.ToString();

        // Ranks 1 to 3 show a medal sprite instead of the number. A rank of 0 or below (unranked),
        // or above 3, shows the text label.
        if (data.myInfo.rank_index > 3 || data.myInfo.rank_index < 1)
        {
            _txtMyRank.gameObject.SetActive(true);

            _imgMySpBest.gameObject.SetActive(false);
        }
        else
        {
            _txtMyRank.gameObject.SetActive(false);

            _imgMySpBest.gameObject.SetActive(true);
        }

        switch (data.myInfo.rank_index)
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

        // A rank of zero or below shows the localized "guild_no" text instead of a number.
        _txtMyRank.text = data.myInfo.rank_index <= 0 ? OTManager.Get("guild_no") : data.myInfo.rank_index.ToString();
        _txtMyLevel.text = data.myInfo.player_level.ToString();
        _txtMyName.text = data.myInfo.nickname.ToString();

        _imgMyPlayerIcon.spriteName = data.myInfo.icon;

        // A zero maximum is replaced by 100 so the division below is not by zero. The replacement
        // is also written back to GuildManager.
        if (GuildManager.instance.playerRankMaxRobbedRes == 0)
        {
            GuildManager.instance.playerRankMaxRobbedRes = 100;
        }

        // The fill is my snatch_res over the maximum. For example, 50 out of a top value of 250
        // gives 0.2, and 40 with the fallback of 100 gives 0.4.
        _mySlider.value = (float)data.myInfo.snatch_res / (float)GuildManager.instance.playerRankMaxRobbedRes;
    }

    void _OnGuildPlayerRank(int errCode, Guild_player_rankDown down)
    {
        // Replies with a non-zero error code are ignored, so the previously shown content stays.
        if(errCode == 0)
        {
            ShowRank(down);
        }
    }
}
