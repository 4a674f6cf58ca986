/*
 * Handles the chat side of the network protocol. Request methods send messages through
 * ProtocolManager, and OnRegister subscribes callbacks for the replies. It also subscribes to
 * ChatManager's GET_MSG event, which only triggers UPDATE_NEWS. The callbacks turn replies into
 * notifications for ChatMediator or into proxy state: the chat times, the replay in dotaData and
 * the new-private-chat flag. ShareReward, called by ChatCmd, leads to SHOW_FIGHT_REPLAY_PANEL once
 * the fight data reply succeeds.
 */
using System;
using UnityEngine;
using com.BelleNix;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Basic;
using com.BelleNix.Game;
namespace com.BelleNix.Chat{
/// <summary>
/// Proxy class.
/// </summary>
public class ChatProxy : Proxy{
	public new static String NAME = "ChatProxy";

	public ChatProxy() : base(NAME) {
	}

    #region 协议事件回调
    /// <summary>
    /// 当收到消息更新消息
    /// </summary>
    private void _OnNewsUpdates() {
        this.SendNotification(ChatNotes.UPDATE_NEWS);
    }

    /// <summary>
    /// 当发送消息更新消息
    /// </summary>
    /// <param name="errCode">Err code.</param>
    /// <param name="down">Down.</param>
    private void _OnSendMsgUpdate(int errCode, Send_msg_down down = null) {

        // Only a success code copies the reply's chatTimes into ChatManager; any other code leaves
        // it unchanged.
        if (errCode == (int)ErrorCode.PTE_NONE) {
            ChatManager.instance.ChatTimes = down.chatTimes;
        }
    }

    /// <summary>
    /// 当请求战斗数据完毕
    /// </summary>
    /// <param name="errCode">Err code.</param>
    /// <param name="down">Down.</param>
    private void _OnRequestFightDataComplete(int errCode, Request_fight_dataDown down = null) {

        if (errCode == (int)ErrorCode.PTE_NONE && down != null) {
            // The replay is stored in dotaData before the notification, so other code can read the
            // latest replay from the proxy after the mediator opens the panel.
            dotaData = DotaProxy.BuildReplayMutualDotaData(down.fight_data, false);
            this.SendNotification(ChatNotes.SHOW_FIGHT_REPLAY_PANEL, dotaData);
        }
    }

    /// <summary>
    /// 获得聊天玩家信息回调函数
    /// </summary>
    /// <param name="errCode"></param>
    /// <param name="down"></param>
    private void _OnGetChatPlayerInfoComplete(int errCode, GetChatPlayerInfoDown down = null) {
        if (errCode == (int)ErrorCode.PTE_NONE) {
            // The reply is forwarded as it is, and ChatMediator stores it as the player-info
            // panel's data.
            this.SendNotification(ChatNotes.SHOW_CHAT_PLAYER_INFO, down);
        }
    }

    /// <summary>
    /// 是否弹出私聊窗口提醒回调
    /// </summary>
    /// <param name="errCode"></param>
    /// <param name="down"></param>
    private void _OnRequestHasNewPrivateChat(int errCode, HaveNewPrivateChatDown down = null) {
        if (errCode == (int)ErrorCode.PTE_NONE) {
            // This can only set the flag; a zero reply or an error leaves it as it was. Because
            // the setter notifies only on change, a second nonzero reply while the flag is already
            // true sends nothing.
            if (down.haveNewPrivateChat != 0) {
                hasNewPrivateChat = true;
            }
        }
    }
    #endregion

    #region 协议请求

    /// <summary>
    /// 获取聊天数据
    /// </summary>
    public void GetChatData(byte chatType) {
        // Records the type so that later SendNews calls go out under the same chat type.
        _chatType = chatType;
        ProtocolManager.instance.SendMessage(28002, new Get_msgUp() {
            type = chatType
        });
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    /// <param name="content">Content.</param>
    public void SendNews(int subtype, string content, long targerID = 0) {
        // targerID defaults to 0 for messages that are not private; the reply arrives at
        // _OnSendMsgUpdate, which updates ChatTimes.
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp() {
            type = (byte)this.chatType,
            subtype = (byte)subtype,
            //当私聊时，就附带上要私聊的目标玩家ID
            targetPlayerId = targerID,
            content = content,
            //因为是二进制数据传输，string字符串不用管里面内容，但起码要赋值的吧
            name = string.Empty
        });
    }

    /// <summary>
    /// 请求分享战报
    /// </summary>
    /// <param name="data"></param>
    public void ShareReward(Get_msgDown data) {
        // playerData keeps the shared message while the fight data request is in flight; the reply
        // goes to _OnRequestFightDataComplete.
        playerData = data;
        ProtocolManager.instance.SendMessage(28003, new Request_fight_dataUp() {
            fight_data_id = data.fightId
        });
    }

    /// <summary>
    /// 请求对方的信息
    /// </summary>
    /// <param name="playerId"></param>
    public void GetChatPlayerInfo(long playerId) {
        ProtocolManager.instance.SendMessage(13109, new GetChatPlayerInfoUp() {
            playerId = playerId
        });
    }
    #endregion

    #region override
    /// <summary>
    /// OnRemove removes each listener added here with the same ID and handler; the two lists must
    /// stay in step, or a handler stays attached after the proxy is removed.
    /// </summary>
    public override void OnRegister() {
        //监听协议
        EventManager.AddListener<Action>(ChatManager.instance, "GET_MSG", _OnNewsUpdates, false, false);   
        ProtocolManager.AddListener<PtAction<Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.AddListener<PtAction<Request_fight_dataDown>>(28003, _OnRequestFightDataComplete);
        ProtocolManager.AddListener<PtAction<GetChatPlayerInfoDown>>(13109, _OnGetChatPlayerInfoComplete);
        ProtocolManager.AddListener<PtAction<HaveNewPrivateChatDown>>(28006, _OnRequestHasNewPrivateChat);
    }

    public override void OnRemove() {
        //删除listener
        EventManager.RemoveListener<Action>(ChatManager.instance, "GET_MSG", _OnNewsUpdates);
        ProtocolManager.RemoveListener<PtAction<Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.RemoveListener<PtAction<Request_fight_dataDown>>(28003, _OnRequestFightDataComplete);
        ProtocolManager.RemoveListener<PtAction<GetChatPlayerInfoDown>>(13109, _OnGetChatPlayerInfoComplete);
        ProtocolManager.RemoveListener<PtAction<HaveNewPrivateChatDown>>(28006, _OnRequestHasNewPrivateChat);
    }

    #endregion

    #region 变量
    public NetProtocol.Get_msgDown playerData;

    // 因为战报在区域地图玩家对战也有，所以创建一个共用的战报变量
    public MutualDotaData dotaData;

    public int iLastSpeakTime;

    /// <summary>
    /// 要私聊的玩家
    /// </summary>
    GetChatPlayerInfoDown _privateChatTarget;
    public GetChatPlayerInfoDown privateChatTarget {
        get {
            return _privateChatTarget;
        }
        set {
            _privateChatTarget = value;
        }
    }
    /// <summary>
    /// 是否弹出私聊 消息提示
    /// </summary>
    bool _hasNewPrivateChat;
    public bool hasNewPrivateChat {
        get {
            return _hasNewPrivateChat;
        }
        set {
            // Setting an equal value does nothing. A change sends HAS_NEW_PRIVATE_CHAT, which
            // ChatMediator passes to an open chat panel, and SHOW_NEW_PRIVATE_CHAT_NOTIFICATION,
            // both with the new value as the body.
            if (_hasNewPrivateChat != value) {
                _hasNewPrivateChat = value;
                this.SendNotification(ChatNotes.HAS_NEW_PRIVATE_CHAT, _hasNewPrivateChat);
                // 在游戏界面聊天按钮因为有新的信息而闪
                this.SendNotification("SHOW_NEW_PRIVATE_CHAT_NOTIFICATION", _hasNewPrivateChat);
            }
        }
    }

    /// <summary>
    /// Stays 2 until GetChatData or the setter changes it; SendNews reads it on every send.
    /// </summary>
    int _chatType = 2;
    public int chatType {
        get {
            return _chatType;
        }
        set {
            _chatType = value;
        }
    }

    #endregion
}
}
