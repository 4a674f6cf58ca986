/*
 * Drives the chat UI from PureMVC notifications. ListNotificationInterests names the ten
 * notifications it takes, and HandleNotification switches on each name. The mediator owns the chat
 * panel and the player-info panel. It takes them from Pool on show and hands them back with
 * Pool.Recycle on hide. The null checks on _panel and _chatPlayerInfoPanel stop a second show from
 * opening a duplicate, and they make forwarding notifications do nothing while a panel is closed.
 * ChatProxy sends SHOW_FIGHT_REPLAY_PANEL with built replay data, and that case opens a
 * FightRecordPanel which this class does not keep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.BelleNix.Game;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
namespace com.BelleNix.Chat{
/// <summary>
/// Mediator class.
/// </summary>
public class ChatMediator : Mediator {
	/// <summary>
	/// Registration key; ChatMoudule removes the mediator by this name, and new hides the base
	/// Mediator.NAME.
	/// </summary>
	public static new string NAME = "ChatMediator";


	#region override 方法
	public ChatMediator() : base(NAME) {
	}

	public override void OnRegister() {
		base.OnRegister();
	}

	public override void OnRemove() {
		base.OnRemove();
	}

	/// <summary>
	/// Only these names reach HandleNotification, so a case added to the switch needs its name
	/// added here too.
	/// </summary>
	public override IList<string> ListNotificationInterests() {
        List<string> _list = new List<string>();
        _list.Add(ChatNotes.SHOW_CHAT_PANEL);
		_list.Add(ChatNotes.HIDE_CHAT_PANEL);
        _list.Add(ChatNotes.UPDATE_NEWS);
        _list.Add("EXTERNAL_EXIT_DOTA");
        _list.Add(ChatNotes.START_PRIVATE_CHAT);
        _list.Add(ChatNotes.SHOW_CHAT_PLAYER_INFO);
        _list.Add(ChatNotes.HIDE_CHAT_PLAYER_INFO);
        _list.Add(ChatNotes.HAS_NEW_PRIVATE_CHAT);
        _list.Add(ChatNotes.UPDATE_PRIVATE_CHAT);
        _list.Add(ChatNotes.SHOW_FIGHT_REPLAY_PANEL);

        return _list;
	}

	public override void HandleNotification(INotification notification) {
        HornProxy horn = Facade.RetrieveProxy(HornProxy.NAME)as HornProxy;
		switch (notification.Name) {
            case ChatNotes.SHOW_CHAT_PANEL:
                if (_panel == null) {
                    _panel = Pool.GetUI<ChatPanel>("GUI_ChatPanel", true);
                    if (notification.Body != null) {
                    // The as cast turns a body that is not an Action into null before it is passed
                    // to RegistOnClose.
                    _panel.RegistOnClose(notification.Body as Action);
                    }
				}
				break;
			case ChatNotes.HIDE_CHAT_PANEL:
                if (_panel!=null) {
                    // Clearing _panel after recycling lets the next SHOW_CHAT_PANEL fetch a fresh
                    // panel from Pool.
                    Pool.Recycle(_panel.gameObject);
					_panel = null;
				}
				break;
            case ChatNotes.UPDATE_NEWS:
                if (_panel !=null) {
                    _panel.UpdateNews();
                }
                break;
            // 弹出录像面板
            case ChatNotes.SHOW_FIGHT_REPLAY_PANEL:
                // A new FightRecordPanel is fetched on each notification and no reference is kept,
                // so no case in this class recycles it.
                FightRecordPanel fightPanel = Pool.GetUI<FightRecordPanel>("GUI_FightRecordPanel");
                fightPanel.UpdateContent(notification.Body as MutualDotaData, false);
                break;
            //外域地图退出地下城协议回调
            case "EXTERNAL_EXIT_DOTA":
                // Body must be an object[] whose first element is a MutualDotaData; for a Replay
                // type the camera switches to CameraData.Type.Info.
                object[] datas_1 = notification.Body as object[];

                MutualDotaData data_1 = datas_1[0] as MutualDotaData;

                //回放战斗
                if (data_1.type == DotaType.Replay) {
                    CameraControl.instance.Change(CameraData.Type.Info);
                }
                break;
            case ChatNotes.START_PRIVATE_CHAT:
                if (null != _panel) {
                    _panel.StartPrivateChat();
                }
                break;
            case ChatNotes.SHOW_CHAT_PLAYER_INFO:
                if (null == _chatPlayerInfoPanel) {
                    // The body is assigned only when the panel is created, so a SHOW that arrives
                    // while the panel is open drops its data.
                    _chatPlayerInfoPanel = Pool.GetUI<PrivateChatPlayerInfoPanel>("GUI_PrivateChatPlayerInfoPanel", Scene.Instance.uiLayer2D);
                    GetChatPlayerInfoDown down = notification.Body as GetChatPlayerInfoDown;
                    _chatPlayerInfoPanel.data = down;
                }
                break;
            case ChatNotes.HIDE_CHAT_PLAYER_INFO:
                if (null != _chatPlayerInfoPanel) {
                    Pool.Recycle(_chatPlayerInfoPanel.gameObject);
                    _chatPlayerInfoPanel = null;
                }
                break;
            // 是否弹出私聊窗口提醒标志
            case ChatNotes.HAS_NEW_PRIVATE_CHAT:
                if (null != _panel) {
                    // Body must be a boxed bool, as ChatProxy.hasNewPrivateChat sends; unboxing a
                    // null body throws.
                    bool _hasNewPrivateChat = (bool)notification.Body;
                    _panel.HasNewPrivateChat(_hasNewPrivateChat);
                }
                break;
            // 更新私聊面板
            case ChatNotes.UPDATE_PRIVATE_CHAT:
                if (null != _panel) {
                    _panel.UpdatePrivateChat();
                }
                break;
            default:
				break;
		}
	}
    #endregion

    private ChatPanel _panel;
    private WebChatPanel _webChatPanel;
    private PrivateChatPlayerInfoPanel _chatPlayerInfoPanel;
}
}
