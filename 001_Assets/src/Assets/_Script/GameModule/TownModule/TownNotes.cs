/// <summary>
/// Names of town notifications, used by TownMediator, TownModule and DownGiftPanel. Each value
/// equals its constant's name, so a notification can be matched by string in a switch.
/// </summary>
public class TownNotes {
	public const string PUSH_TOWNUI_STATE = "PUSH_TOWNUI_STATE";
	public const string POP_TOWNUI_STATE = "POP_TOWNUI_STATE";
	public const string SHOW_TOWNUI_RIGHT_BAR = "SHOW_TOWNUI_RIGHT_BAR";
	public const string HIDE_TOWNUI_RIGHT_BAR = "HIDE_TOWNUI_RIGHT_BAR";
	public const string UPDATE_ACTIVITY_TIME = "UPDATE_ACTIVITY_TIME";
	public const string UPDATE_SIGNINMONTH = "UPDATE_SIGNINMONTH";
	public const string UPDATE_TOWN_PLAYINFO = "UPDATE_TOWN_PLAYINFO";
	public const string SHOW_DOWN_GIFT_PANEL = "SHOW_DOWN_GIFT_PANEL";
	public const string HIDE_DOWN_GIFT_PANEL = "HIDE_DOWN_GIFT_PANEL";
    public const string SHOW_HIDE_MODULE = "SHOW_HIDE_MODULE";
	public const string FACEBOOK_BIND = "FACEBOOK_BIND";
	public const string SHOW_NEW_PRIVATE_CHAT_NOTIFICATION = "SHOW_NEW_PRIVATE_CHAT_NOTIFICATION";
	public const string SHOW_PRIVATE_CHAT = "SHOW_PRIVATE_CHAT";
}
