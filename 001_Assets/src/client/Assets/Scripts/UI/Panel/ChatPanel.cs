/**
 *	聊天面板 
 */

using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Object = UnityEngine.Object;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Runs the chat window with world, guild and private tabs, a send box and a guild fight countdown
/// in its top hint. Each open (_Init) subscribes to clicks and the 30042 guild fight status reply,
/// slides the panel in, and blocks touch until _OpenFinish has waited the slide time and requested
/// the current channel's messages. ChatProxy holds the shared state, such as the active channel,
/// the private chat target and the last speak time. UpdateNews redraws the message list from
/// ChatManager for that channel. Sending is gated by a ten second cooldown kept by _SpeakSpacing,
/// and by a free world message count that is paid for with diamonds once used up. _UpdateTime and
/// _UpdateGuildFightTime share _surplusEndTime and _guildFightStr to tick the countdown once per
/// second. _Dispose undoes every subscription and calls the callback given to RegistOnClose.
/// </summary>
public class ChatPanel : Panel
{
    #region Members
    /// <summary>
    /// Seconds a player must wait between two messages; _SpeakSpacing counts _iCooldownTime up to
    /// this value.
    /// </summary>
    private const int SPEAK_SPACING = 10;
    /// <summary>
    /// Free world messages assumed when the world list is empty; otherwise UpdateNews replaces it
    /// with ChatManager.ChatTimes.
    /// </summary>
    private const int MAX_SEND_NUM = 10;
    /// <summary>
    /// Guild chat widens the input by 80 and private chat narrows it by 90, relative to the width
    /// cached on first open.
    /// </summary>
    private const int GUILD_INPUT_WIDTH_OFFSET = 80;
    private const int PRIVATE_INPUT_WIDTH_OFFSET = -90;
    /// <summary>
    /// Number passed to the message list build when there are messages to show.
    /// </summary>
    private const int MAX_CHAT_NUM = 30;

    private Layout_ChatPanel _mLayout;
    /// <summary>
    /// _vec3InitPosition and _iInputlableWidth are captured only once, on the first _Init (guarded
    /// by _bResetPosition). Later opens restore the position, and every width change is computed
    /// from this first width rather than from the current one.
    /// </summary>
    private Vector3 _vec3InitPosition;
    private bool _bResetPosition;
    private int _iInputlableWidth;
    /// <summary>
    /// Length of the slide-in tween; _OpenFinish waits exactly this long before enabling touch.
    /// </summary>
    private float _fOpenDelayTime;
    private int _type = 2;
    private bool _bOpenFinish;
    private int _iSendNum = MAX_SEND_NUM;
    private bool _bCanSpeak = true;
    private int _iCooldownTime = MAX_SEND_NUM;
    private bool _isGuildFightStarted;
    private long _surplusEndTime;
    private string _guildFightStr = string.Empty;
    private Action _onClose;
    #endregion // members

    #region private properties
    Layout_ChatPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ChatPanel>();
            }
            return _mLayout;
        }
    }
    private ChatProxy _proxy { get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; } }
    private PlayerProxy _playerProxy { get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; } }
    #endregion // private properties

    #region API properties
    public AsynPhalanx ph
    {
        get { return _layout.ph; }
    }

    public UIInput uiInput
    {
        get { return _layout.uiInput; }
    }

    public UISprite Bg
    {
        get { return _layout.Bg; }
    }

    public UISprite inputbg
    {
        get { return _layout.inputbg; }
    }

    public UISprite spCloseBg
    {
        get { return _layout.spCloseBg; }
    }

    public UIButton send
    {
        get { return _layout.send; }
    }

    public UIButton btnWorld
    {
        get { return _layout.btnWorld; }
    }

    public UIButton btnGuild
    {
        get { return _layout.btnGuild; }
    }

    public UIButton btnPrivate
    {
        get { return _layout.btnPrivate; }
    }

    public UIButton close
    {
        get { return _layout.close; }
    }

    public UILabel inputlable
    {
        get { return _layout.inputlable; }
    }

    public UILabel inputChat
    {
        get { return _layout.inputChat; }
    }

    public UILabel Num
    {
        get { return _layout.Num; }
    }

    public UILabel textPrivateChatTarget
    {
        get { return _layout.textPrivateChatTarget; }
    }

    public GameObject objInput
    {
        get { return _layout.objInput; }
    }

    public GameObject show
    {
        get { return _layout.show; }
    }

    public GameObject buyshow
    {
        get { return _layout.buyshow; }
    }

    public GameObject obgMovePanel
    {
        get { return _layout.obgMovePanel; }
    }

    public GameObject objHasNewPirvateChat
    {
        get { return _layout.objHasNewPirvateChat; }
    }

    public UIScrollView scroll
    {
        get { return _layout.scroll; }
    }

    public Vector3 vec3MoveOffset
    {
        get { return _layout.vec3MoveOffset; }
    }

    public BoxCollider inputBoxCollider
    {
        get { return _layout.inputBoxCollider; }
    }

    public float fSpeakOffset
    {
        get { return _layout.fSpeakOffset; }
    }

    public UILabel topHintLabel
    {
        get { return _layout.topHintLabel; }
    }

    public Vector3 vec3InputInitPos
    {
        get { return _layout.vec3InputInitPos; }
    }

    public Vector3 vec3InputPrivateChatPos
    {
        get { return _layout.vec3InputPrivateChatPos; }
    }
    #endregion // API properties

    #region API methods

    /// <summary>
    /// The countdown coroutine starts only if the player is in a guild; _Dispose stops it by the
    /// same name.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        if (GuildManager.instance.IsHaveGuild)
        {
            StartCoroutine("_UpdateTime");
        }
    }

    protected override void _Init()
    {
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved, false, false);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildFightStatusDown>>(30042, _OnGuildFightInfo);
        _ShowHint();
        Pool.GetComponent<UIEventListener>(send).onClick += _OnClickSend;
        Pool.GetComponent<UIEventListener>(btnWorld).onClick += _OnClickWorld;
        Pool.GetComponent<UIEventListener>(btnGuild).onClick += _OnClickGuild;
        Pool.GetComponent<UIEventListener>(close).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnPrivate).onClick += _OnClickPrivate;

        // On reopen, the panel goes back to where it first sat, undoing any move made while it was
        // shown.
        if (_bResetPosition)
        {
            transform.localPosition = _vec3InitPosition;
        }
        else
        {
            _iInputlableWidth = inputlable.width;
            _vec3InitPosition = transform.localPosition;
            _bResetPosition = true;
        }
        // The moving part is set to zero before sliding, so the tween always covers the full
        // vec3MoveOffset and _fOpenDelayTime comes out as 0.3 seconds.
        obgMovePanel.transform.localPosition = Vector3.zero;
        MovePanel(true);
        // Touch stays off while the panel slides in; _OpenFinish turns it back on, or _Dispose
        // does if the panel closes first.
        DisableTouch();
        _bOpenFinish = false;
        // Stopping first keeps only one _OpenFinish running if _Init runs again before the
        // previous one ends.
        StopCoroutine("_OpenFinish");
        StartCoroutine("_OpenFinish");

        _ShowChat(_proxy.chatType);
        objHasNewPirvateChat.SetActive(_proxy.hasNewPrivateChat);
        // If the last message was sent fewer than SPEAK_SPACING units ago, the cooldown resumes
        // with the remainder. For example, an interval of 3 gives ResetSpeak(7), and _SpeakSpacing
        // then needs three one-second ticks to reach 10.
        int lastInterval = (int)TimeManager.instance.GetTimeInterval(_proxy.iLastSpeakTime);
        if (lastInterval < SPEAK_SPACING)
        {
            ResetSpeak(SPEAK_SPACING - lastInterval);
        }
        else
        {
            _bCanSpeak = true;
        }
    }

    /// <summary>
    /// When the player is removed from a guild, the panel switches to the world tab, so it never
    /// stays on guild chat.
    /// </summary>
    private void _OnBeRemoved()
    {
        _OnClickWorld(gameObject);
    }

    private IEnumerator _OpenFinish()
    {
        yield return new WaitForSeconds(_fOpenDelayTime);
        _proxy.GetChatData((byte)_proxy.chatType);
        EnableTouch();
        _bOpenFinish = true;
    }

    /// <summary>
    /// Ordinary text is sent only when the cooldown is over. World chat also needs the minimum
    /// level, and once the free sends are used up it asks to spend 5 diamonds before sending. Text
    /// beginning with "gm" skips the cooldown check. When serverMode is 0 it is sent without a
    /// level check and without starting a cooldown.
    /// </summary>
    private void _OnClickSend(GameObject go)
    {
        if (inputlable.text != null && _bCanSpeak && !inputlable.text.StartsWith("gm"))
        {
            if (string.IsNullOrEmpty(inputlable.text))
            {
                return;
            }
            if (_proxy.chatType == (int)ChatType.TType_World)
            {
                if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
                {
                    Hint.Show(OTManager.Get("chat_level_no_enough", PlayerManager.instance.worldChatLevel.ToString()));
                    return;
                }
                // _iSendNum is refreshed from ChatManager.ChatTimes in UpdateNews; zero or below
                // means no free world messages are left.
                if (_iSendNum <= 0)
                {
                    var alert = Pool.GetUI<Alert>("GUI_Alert", Scene.Instance.uiLayer2D);
                    alert.SetAlertInfo(OTManager.Get("chat_whether_user_diamond", "5"), () =>
                    {
                        // The paid send is made inside the confirm callback, so the input is
                        // cleared and the cooldown started only if the player accepts and has
                        // enough diamonds.
                        if (PlayerManager.me.playerDiamond < 5)
                        {
                            var okAlert = Pool.GetUI<Alert>("GUI_Alert", Scene.Instance.uiLayer2D);
                            okAlert.ShowDiamondNotEnough(string.Empty);

                        }
                        else
                        {
                            _proxy.SendNews(1, inputlable.text, 0);
                            uiInput.value = string.Empty;
                            ResetSpeak();
                        }
                    }, null);
                    return;
                }
            }
            if (_proxy.chatType == (int)ChatType.TType_Private)
            {
                if (_proxy.privateChatTarget == null)
                {
                    Hint.Show(OTManager.Get("chat_please_select_private_chat_target"));
                }
                else
                {
                    _proxy.SendNews(1, inputlable.text, _proxy.privateChatTarget.playerId);
                }
            }
            else
            {
                _proxy.SendNews(1, inputlable.text, 0);
            }
            uiInput.value = string.Empty;
            ResetSpeak();

        }
        else if (inputlable.text.StartsWith("gm"))
        {
            if (_playerProxy.serverMode == 0)
            {
                _proxy.SendNews(1, inputlable.text, 0);
                uiInput.value = string.Empty;
            }
            else if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
            {
                Hint.Show(OTManager.Get("chat_level_no_enough", PlayerManager.instance.worldChatLevel.ToString()));

            }
            else
            {
                _proxy.SendNews(1, inputlable.text, 0);
                uiInput.value = string.Empty;
                ResetSpeak();
            }
        }
        else
        {
            Hint.Show(OTManager.Get("chat_cooldown"));
        }
    }

    /// <summary>
    /// Adds one to _iCooldownTime each second until it reaches SPEAK_SPACING and then allows
    /// speaking. Starting from 0 this takes ten ticks, and starting from 7 it takes three.
    /// </summary>
    private IEnumerator _SpeakSpacing()
    {
        while (_iCooldownTime < SPEAK_SPACING)
        {
            _iCooldownTime++;
            yield return new WaitForSeconds(1);
        }
        _bCanSpeak = true;
    }

    /// <summary>
    /// Blocks sending and stores the current TimeManager interval as the last speak time in the
    /// proxy, so a later _Init can work out how much cooldown is left. The running countdown is
    /// restarted from spacingTime.
    /// </summary>
    void ResetSpeak(int spacingTime = 0)
    {
        _bCanSpeak = false;
        _proxy.iLastSpeakTime = (int)TimeManager.instance.GetTimeInterval(0);
        _iCooldownTime = spacingTime;
        StopCoroutine("_SpeakSpacing");
        StartCoroutine("_SpeakSpacing");
    }

    /// <summary>
    /// Players without a guild get a hint and stay on their current tab.
    /// </summary>
    private void _OnClickGuild(GameObject go)
    {
        if (!GuildManager.instance.isHaveGuild)
        {
            Hint.Show(OTManager.Get("chat_not_join_guild_notice"), 110);
            return;
        }
        _ShowChat((int)ChatType.TType_Legion);
        _proxy.GetChatData((byte)ChatType.TType_Legion);

    }

    private void _OnClickWorld(GameObject go)
    {
        _ShowChat((int)ChatType.TType_World);
        _proxy.GetChatData((byte)ChatType.TType_World);
    }

    private void _OnClickPrivate(GameObject go)
    {
        _ShowChat((int)ChatType.TType_Private);
        _proxy.GetChatData((byte)ChatType.TType_Private);
    }

    public void StartPrivateChat()
    {
        _OnClickPrivate(gameObject);
    }

    /// <summary>
    /// Stores the channel in the proxy, then sizes and places the input for that tab. With a first
    /// width of 400, world uses 400 with a background of 420, guild 480 and 500, and private 310
    /// and 330. The box collider always matches the background width. The current tab's button is
    /// disabled so it reads as selected.
    /// </summary>
    private void _ShowChat(int type)
    {
        _proxy.chatType = type;

        switch (type)
        {
            case (int)ChatType.TType_World:
                show.SetActive(true);
                textPrivateChatTarget.gameObject.SetActive(false);
                inputlable.width = _iInputlableWidth;
                inputbg.width = _iInputlableWidth + 20;
                objInput.transform.localPosition = vec3InputInitPos;
                inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                btnWorld.isEnabled = false;
                btnGuild.isEnabled = true;
                btnPrivate.isEnabled = true;

                break;
            case (int)ChatType.TType_Legion:

                show.SetActive(false);
                textPrivateChatTarget.gameObject.SetActive(false);
                inputlable.width = _iInputlableWidth + GUILD_INPUT_WIDTH_OFFSET;
                inputbg.width = _iInputlableWidth + GUILD_INPUT_WIDTH_OFFSET + 20;
                objInput.transform.localPosition = vec3InputInitPos;
                inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                btnWorld.isEnabled = true;
                btnGuild.isEnabled = false;
                btnPrivate.isEnabled = true;
                break;
            case (int)ChatType.TType_Private:
                show.SetActive(false);
                // Opening the private tab clears the new private message marker through
                // HasNewPrivateChat.
                HasNewPrivateChat(false);
                textPrivateChatTarget.gameObject.SetActive(true);
                if (_proxy.privateChatTarget != null)
                {
                    textPrivateChatTarget.text = _proxy.privateChatTarget.playerName;
                }
                else
                {
                    textPrivateChatTarget.text = OTManager.Get("chat_please_select_private_chat_target");
                }
                inputlable.width = _iInputlableWidth + PRIVATE_INPUT_WIDTH_OFFSET;
                inputbg.width = _iInputlableWidth + PRIVATE_INPUT_WIDTH_OFFSET + 20;
                objInput.transform.localPosition = vec3InputPrivateChatPos;
                inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                btnWorld.isEnabled = true;
                btnGuild.isEnabled = true;
                btnPrivate.isEnabled = false;
                break;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        // Sends protocol 28005 with no body, then asks for the panel to be hidden by notification
        // rather than hiding it directly.
        ProtocolManager.Send(28005, null);
		Facade.Instance.SendNotification("HIDE_CHAT_PANEL");
    }

    public void RegistOnClose(Action onClose)
    {
        _onClose = onClose;
    }

    /// <summary>
    /// Rebuilds the message list from ChatManager's list for the active channel. On the world tab
    /// it also refreshes the free send count, showing the buy prompt instead of the counter when no
    /// free sends are left.
    /// </summary>
    public void UpdateNews()
    {
        scroll.ResetPosition();
        List<Get_msgDown> datas = null;
        switch (_proxy.chatType)
        {
            case (int)ChatType.TType_Legion:
                datas = ChatManager.instance.newsGuild;
                break;
            case (int)ChatType.TType_World:
                datas = ChatManager.instance.newsWorld;
                if (ChatManager.instance.ChatTimes <= 0)
                {
                    Num.gameObject.SetActive(false);
                    buyshow.SetActive(true);
                    _iSendNum = ChatManager.instance.ChatTimes;
                }
                else
                {
                    buyshow.SetActive(false);
                    Num.text = OTManager.Get("chat_free_time", ChatManager.instance.ChatTimes.ToString());
                    _iSendNum = ChatManager.instance.ChatTimes;
                }
                break;
            case (int)ChatType.TType_Private:
                datas = ChatManager.instance.newPrivate;
                break;
        }

        if (datas.Count > 0)
        {
            // _type is taken from the first message in the list.
            ph.Build<NewsItem, Get_msgDown>(MAX_CHAT_NUM, 1, datas.ToArray());
            _type = datas[0].type;
            // Stacks the messages top to bottom. Each item's y is the previous y, minus the
            // previous background height, plus fSpeakOffset. For example, y 0 with height 80 and
            // offset 10 puts the next item at -70. The first item keeps the position given by
            // Build.
            for (int i = 0; i < ph.items.Count; i++)
            {
                if (i > 0)
                {
                    ph.items[i].transform.localPosition =
                        new Vector3(ph.items[i].transform.localPosition.x,
                            ph.items[i - 1].transform.localPosition.y - ph.items[i - 1].GetComponent<NewsItem>().bg.height + fSpeakOffset, 0);
                }
            }
        }
        else
        {
            // An empty channel builds no items and restores the free send count to MAX_SEND_NUM.
            ph.Build<NewsItem, Get_msgDown>(0, 1, datas.ToArray());
            _iSendNum = MAX_SEND_NUM;
        }
    }

    public void MovePanel(bool isIn)
    {
        if (isIn)
        {
            OnClickMove(obgMovePanel, vec3MoveOffset);

        }
        else
        {
            OnClickMove(obgMovePanel, Vector3.zero);
        }
    }

    /// <summary>
    /// Tween time grows with the distance to cover: the horizontal distance divided by
    /// vec3MoveOffset.x, times 0.3 seconds. Half the offset away takes 0.15 seconds. The result
    /// also sets how long _OpenFinish waits.
    /// </summary>
    private void OnClickMove(GameObject go, Vector3 v)
    {
        _fOpenDelayTime = (Mathf.Abs((go.transform.localPosition.x - v.x)) / vec3MoveOffset.x) * 0.3f;
        TweenPosition.Begin(go, _fOpenDelayTime, v);
    }

    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");

        // If the panel closes before the slide finishes, touch must be re-enabled here, since
        // _OpenFinish will no longer do it.
        if (!_bOpenFinish)
        {
            EnableTouch();
        }
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildFightStatusDown>>(30042, _OnGuildFightInfo);
        Pool.GetComponent<UIEventListener>(send).onClick -= _OnClickSend;
        Pool.GetComponent<UIEventListener>(btnWorld).onClick -= _OnClickWorld;
        Pool.GetComponent<UIEventListener>(btnGuild).onClick -= _OnClickGuild;
        Pool.GetComponent<UIEventListener>(close).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnPrivate).onClick -= _OnClickPrivate;
        obgMovePanel.transform.localPosition = Vector3.zero;

        // The close callback runs after every listener has been removed.
        if (_onClose != null)
        {
            _onClose();
        }
    }

    /// <summary>
    /// A closed event stage shows a static message and leaves the countdown values untouched; any
    /// other stage restarts the countdown from the server's remaining times.
    /// </summary>
    private void _OnGuildFightInfo(int errCode, GuildFightStatusDown down)
    {
        if (down.type == (int)ActiveStage.CLOSED)
        {
            topHintLabel.text = OTManager.Get("chat_tomorrow_can_join_guild_fight");
            return;
        }
        _UpdateGuildFightTime(down.startRemain, down.endRemain, down.rewardsIndex, down.rewardsRemain);
    }

    /// <summary>
    /// The fight counts as started when startR is zero or less. After the start it counts down to
    /// the next reward while rewardsR is positive, and otherwise to the fight end. Before the start
    /// it counts down to the start. The chosen value becomes _surplusEndTime, which _UpdateTime
    /// then decrements.
    /// </summary>
    private void _UpdateGuildFightTime(long startR, long overR, byte index, int rewardsR)
    {
        _isGuildFightStarted = ((startR > 0) ? false : true);

        if (_isGuildFightStarted)
        {
            if (rewardsR > 0)
            {
                _surplusEndTime = rewardsR;
                _guildFightStr = OTManager.Get("guild_rewards_distance", index.ToString());
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance", index.ToString(), _GetFormatedTime(":", rewardsR));
            }
            else
            {
                _surplusEndTime = overR;
                _guildFightStr = OTManager.Get("guild_fight_end");
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance", _GetFormatedTime(":", (int)_surplusEndTime));
            }
        }
        else
        {
            _surplusEndTime = startR;
            _guildFightStr = OTManager.Get("guild_fight_start");
            topHintLabel.text = OTManager.Get("chat_guild_fight_start_distance", _GetFormatedTime(":", (int)_surplusEndTime));
        }

        // Whichever branch ran, the label ends up as the chosen prefix followed by the formatted
        // remaining time.
        topHintLabel.text = _guildFightStr + _GetFormatedTime(":", (int)_surplusEndTime);
    }

    /// <summary>
    /// Once per second it lowers _surplusEndTime by one and redraws the hint while the value is
    /// positive. At zero the label stops changing until new status data arrives.
    /// </summary>
    IEnumerator _UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (_surplusEndTime > 0)
            {
                _surplusEndTime--;
                if (_surplusEndTime < 0)
                {
                    topHintLabel.text = string.Empty;
                }
                else
                {
                    topHintLabel.text = _guildFightStr + _GetFormatedTime(":", (int)_surplusEndTime);
                }

            }
        }
    }

    /// <summary>
    /// Splits a count of seconds into hours, minutes and seconds before TimeManager formats them.
    /// For example, 3725 gives 1 hour, 2 minutes and 5 seconds. The separator argument is not used.
    /// </summary>
    private string _GetFormatedTime(string separator = ":", int currentTime = 0)
    {
        int second = currentTime % 60;
        int minute = (currentTime / 60) % 60;
        int hour = currentTime / 3600;
        string strBack = TimeManager.instance.ChangeTimeToString(hour, minute, second);
        return strBack;
    }

    /// <summary>
    /// On another tab, the marker simply follows show. While the private tab is open, the proxy
    /// flag is cleared and a notification with false is sent whatever show is, because the player
    /// is already looking at those messages.
    /// </summary>
    public void HasNewPrivateChat(bool show)
    {
        if (_proxy.chatType != (int)ChatType.TType_Private)
        {
            objHasNewPirvateChat.SetActive(show);
        }
        else
        {
            _proxy.hasNewPrivateChat = false;
            objHasNewPirvateChat.SetActive(false);
            Facade.Instance.SendNotification("SHOW_NEW_PRIVATE_CHAT_NOTIFICATION", false);
        }
    }

    public void UpdatePrivateChat()
    {
        textPrivateChatTarget.gameObject.SetActive(true);
        if (_proxy.privateChatTarget != null)
        {
            textPrivateChatTarget.text = _proxy.privateChatTarget.playerName;
        }
        else
        {
            textPrivateChatTarget.text = OTManager.Get("chat_please_select_private_chat_target");
        }
    }
    #endregion  // api methods

    /// <summary>
    /// Without a guild it shows an invitation text and sends no request. Otherwise it clears the
    /// label and requests the 30042 status, whose reply _OnGuildFightInfo fills in.
    /// </summary>
    private void _ShowHint()
    {
        if (!GuildManager.instance.isHaveGuild)
        {
            topHintLabel.text = OTManager.Get("chat_can_creat_or_join_guild_to_join_guild_fight_tomorrow");
            return;
        }
        topHintLabel.text = string.Empty;
        ProtocolManager.instance.SendMessage(30042, null);
    }
}
