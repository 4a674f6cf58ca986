/*
 * Shows another player's icon, name, level and guild from a GetChatPlayerInfoDown and lets the
 * user start a private chat with that player or dismiss the panel. Assigning data refreshes the
 * widgets. Click handlers are attached in _Init and detached in _Dispose, both hooks of the Panel
 * base. Starting a chat stores the shown player on the ChatProxy as the private chat target before
 * any notification is sent.
 */
using UnityEngine;
using Basic.Manager;
using Basic.Vo;
using NetProtocol;
using PureMVC.Patterns;

public class PrivateChatPlayerInfoPanel : Panel
{
    Layout_PrivateChatPlayerInfoPanel _mLayout;
    Layout_PrivateChatPlayerInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PrivateChatPlayerInfoPanel>();
            }
            return _mLayout;
        }
    }

    public UISprite imgPlayerIcon
    {
        get { return _layout.imgPlayerIcon; }
    }
    public UILabel txtPlayerName
    {
        get { return _layout.txtPlayerName; }
    }
    public UILabel txtLevel
    {
        get { return _layout.txtLevel; }
    }
    public UILabel textGuildName
    {
        get { return _layout.textGuildName; }
    }
    public UIButton btnChat
    {
        get { return _layout.btnChat; }
    }
    public UIButton btnBlacklist
    {
        get { return _layout.btnBlacklist; }
    }
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }
    GetChatPlayerInfoDown _data;
    /// <summary>
    /// Any non-null assignment redraws the panel through UpdataPanel. Null clears _data without
    /// touching the widgets.
    /// </summary>
    public GetChatPlayerInfoDown data
    {
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdataPanel(_data);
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

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnChat).onClick += _OnClickChat;
        Pool.GetComponent<UIEventListener>(btnBlacklist).onClick += _OnClickBlacklist;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        // A tap on the Mask from the Panel base closes the panel, the same as the close button.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    public void UpdataPanel(GetChatPlayerInfoDown playerInfo)
    {
        imgPlayerIcon.spriteName = playerInfo.icon;
        txtPlayerName.text = playerInfo.playerName;
        txtLevel.text = playerInfo.level.ToString();
        textGuildName.text = playerInfo.guildName;
    }

    private void _OnClickBlacklist(GameObject go)
    {
    }
    private void _OnClickChat(GameObject go)
    {
        // The target is on the proxy before START_PRIVATE_CHAT goes out, and the info panel is
        // hidden only after that notification.
        _proxy.privateChatTarget = _data;
        Log.Debug("------------------ _data.name " + _data.playerName);
        Facade.Instance.SendNotification(ChatNote.START_PRIVATE_CHAT);
        Facade.Instance.SendNotification(ChatNote.HIDE_CHAT_PLAYER_INFO);
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification(ChatNote.HIDE_CHAT_PLAYER_INFO);
    }

    protected override void _Dispose()
    {
        // Mirrors _Init by detaching each handler it attached.
        Pool.GetComponent<UIEventListener>(btnChat).onClick -= _OnClickChat;
        Pool.GetComponent<UIEventListener>(btnBlacklist).onClick -= _OnClickBlacklist;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }
}
