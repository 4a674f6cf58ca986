/*
 * Renders one chat message as a list row and turns taps on it into chat actions. Assigning data
 * calls UpdateNews, which uses the ChatProxy's chatType and whether the local player sent the
 * message to choose which labels and avatar parts to show. It then sizes the background to the
 * text and writes a relative time. Click handlers are attached in Start and detached in OnDestroy,
 * and they read _data, so data must be assigned before the row can be clicked.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Manager;
using Basic.Vo;
using NetProtocol;
using PureMVC.Patterns;

public class NewsItem : MonoBehaviour, IAsynPhalanxItem<Get_msgDown>
{
    /// <summary>
    /// Looked up once on first access and reused after that.
    /// </summary>
    Layout_NewsItem _mLayout;
    Layout_NewsItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewsItem>();
            }
            return _mLayout;
        }
    }
    public UILabel name
    {
        get { return _layout.name; }
    }
    public UILabel content
    {
        get { return _layout.content; }
    }
    public UILabel level
    {
        get { return _layout.level; }
    }
    public UILabel time
    {
        get { return _layout.time; }
    }
    public UILabel textSendToMe
    {
        get { return _layout.textSendToMe; }
    }
    public UILabel textSendToOther
    {
        get { return _layout.textSendToOther; }
    }
    public UISprite imgItem
    {
        get { return _layout.imgItem; }
    }
    public UISprite imgLevelBg
    {
        get { return _layout.imgLevelBg; }
    }
	public UISprite imgHeroFrame
    {
        get { return _layout.imgHeroFrame; }
    }
    public UISprite bg
    {
        get { return _layout.bg; }
    }
    Get_msgDown _data;
    /// <summary>
    /// Added to the content label's height to get the background height, so a content height of 40
    /// gives a background of 106.
    /// </summary>
    int _bgOffset = 66;
    public Get_msgDown data
    {
        set
        {
            // Any non-null value, even the current one, redraws the row. Null clears _data and
            // leaves the widgets as they were.
            if (value != _data) _data = value;
            if (_data != null)
            {
                UpdateNews(_data);
            }
        }
        get
        {
            return _data;
        }
    }

    ChatProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(imgItem).onClick += _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(name).onClick += _OnClickPlayerName;
    }
    void _OnClickPlayerName(GameObject go)
    {
        // Only in chatType 3 does a name tap choose a private chat target: the sender of someone
        // else's message, or the recipient of the local player's own message.
        if (_proxy.chatType == 3)
        {
            if (_data.fromPlayerId != PlayerManager.me.playerId)
            {
                _proxy.privateChatTarget = new GetChatPlayerInfoDown()
                {
                    playerId = _data.fromPlayerId,
                    playerName = _data.name
                };
            }
            else
            {
                _proxy.privateChatTarget = new GetChatPlayerInfoDown()
                {
                    playerId = _data.toPlayerId,
                    playerName = _data.toPlayerName
                };
            }
            Facade.Instance.SendNotification(ChatNote.UPDATE_PRIVATE_CHAT);
        }
    }
    void _OnClickPlayerIcon(GameObject go)
    {
        // Player info is requested only for other players' messages.
        if (_data.fromPlayerId != PlayerManager.me.playerId)
        {
            _proxy.GetChatPlayerInfo(_data.fromPlayerId);
        }
    }
    void _OnClickRead(GameObject go)
    {
        if (_data.subtype == 2)
        {
            Facade.Instance.SendNotification(ChatNote.SHARE_REWARD, _data);
        }
    }

    public void UpdateNews(Get_msgDown news)
    {
        if (news != null)
        {
            if (_proxy.chatType == 3)
            {
                // The local player's own message in chatType 3 hides the avatar group, shows the
                // send text and names the recipient instead of the sender.
                if (news.fromPlayerId == PlayerManager.me.playerId)
                {
                    _ShowPlayerInfo(false);
                    textSendToOther.text = OTManager.Get("gui_CP_send");
                    textSendToOther.gameObject.SetActive(true);
                    textSendToMe.gameObject.SetActive(false);
                    name.text = news.toPlayerName;
                }
                else
                {
                    _ShowPlayerInfo(true);
                    textSendToOther.gameObject.SetActive(false);
                    textSendToMe.text = OTManager.Get("gui_CP_say");
                    textSendToMe.gameObject.SetActive(true);
                    imgItem.spriteName = news.icon;
                    name.text = news.name;
                    level.text = news.level.ToString();
                }
            }
            else
            {
                // Other chat types show the sender's avatar group, name and level, and hide both
                // direction texts.
                _ShowPlayerInfo(true);
                textSendToOther.gameObject.SetActive(false);
                textSendToMe.gameObject.SetActive(false);
                imgItem.spriteName = news.icon;
                name.text = news.name;
                level.text = news.level.ToString();
            }

            // Subtype 2 rows build their text from the vs_name template, and they are the rows
            // that react in _OnClickRead.
            if (news.subtype == 2)
            {
                content.text = OTManager.Get("vs_name", news.name, news.nametwo, news.content);
            }
            else
            {
                content.text = news.content;
            }
            // Must follow the content assignment so the background uses the height of the new
            // text.
            bg.height = content.height + _bgOffset;

            // Integer division picks the bucket, and the divisors treat t as seconds. For t = 90,
            // 90 / 60 = 1 and 90 / 3600 = 0, so the label gets chat_time2 with "1". For t = 7200
            // it gets chat_time3 with "2".
            int t = (int)TimeManager.instance.GetTimeInterval(news.time);
            if (t / 60 < 1)
            {
                time.text = OTManager.Get("chat_time1");
            }
            else if (t / 3600 < 1)
            {
                time.text = OTManager.Get("chat_time2", (t / 60).ToString());
            }
            else if (t / 86400 < 1)
            {
                time.text = OTManager.Get("chat_time3", (t / 3600).ToString());
            }
            else if (t / 31536000 < 1)
            {
                time.text = OTManager.Get("chat_time4", (t / 86400).ToString());
            }
        }
    }

    void _ShowPlayerInfo(bool show)
    {
        level.gameObject.SetActive(show);
        imgItem.gameObject.SetActive(show);
        imgLevelBg.gameObject.SetActive(show);
		imgHeroFrame.gameObject.SetActive(show);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickRead;
        Pool.GetComponent<UIEventListener>(imgItem).onClick -= _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(name).onClick -= _OnClickPlayerName;
        _data = null;
    }
}
