// Notifications that PVPCmd carries out on the arena's proxy.
public static class NotificationConst
{
    /// <summary>
    /// Each value equals its name; PVPModule maps the first eight, through SHARE_PVP_RECORD, to
    /// PVPCmd.
    /// </summary>
    public const string UPDATE_PVP_PANEL = "UPDATE_PVP_PANEL";
    public const string CHALLENGE_PLAYER = "CHALLENGE_PLAYER";
    public const string CHECK_CHALLENGE_TIME = "CHECK_CHALLENGE_TIME";
    public const string PVP_TIME_RECHARGE = "PVP_TIME_RECHARGE";
    public const string GET_PVP_RECORD_PANEL_INFO = "GET_PVP_RECORD_PANEL_INFO";
    public const string REQUEST_PVP_RECORD = "REQUEST_PVP_RECORD";
    public const string RESET_PVP_DATA = "RESET_PVP_DATA";
    public const string SHARE_PVP_RECORD = "SHARE_PVP_RECORD";
    /// <summary>
    /// PVPModule maps no command to this name, so it sits outside the PVPCmd list.
    /// </summary>
    public const string SHOW_FIGHT_REPLAY_PANEL = "SHOW_FIGHT_REPLAY_PANEL";
}
