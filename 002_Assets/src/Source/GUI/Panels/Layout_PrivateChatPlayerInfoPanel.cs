/*
 * Layout_Panel subclass holding a player icon, name, level and guild labels, and chat, blacklist
 * and close buttons.
 */
using UnityEngine;
using Logic;

public class Layout_PrivateChatPlayerInfoPanel : Layout_Panel {
    public UISprite imgPlayerIcon;

    public UILabel txtPlayerName;
    public UILabel txtLevel;
    public UILabel textGuildName;
    public UIButton btnChat;
    public UIButton btnBlacklist;
    public UIButton btnClose;
}
