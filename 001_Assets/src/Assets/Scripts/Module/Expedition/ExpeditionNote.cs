/// <summary>
/// Notification names. Each value equals its constant name, spelling included.
/// EnterExpeditionFightCmd sends "HIDE_EXPEDITION_PANEL" and "HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL"
/// as literals, so changing a value breaks those senders.
/// </summary>
public class ExpeditionNote {

    /// <summary>
    /// 显示远征界面；
    /// </summary>
    public const string SHOW_EXPEDITION_PANEL = "SHOW_EXPEDITION_PANEL";

    /// <summary>
    /// 隐藏远征界面；
    /// </summary>
    public const string HIDE_EXPEDITION_PANEL = "HIDE_EXPEDITION_PANEL";

    /// <summary>
    /// 更新远征界面；
    /// </summary>
    public const string UPDATE_EXPEDITION_PANEL = "UPDATE_EXPEDITION_PANEL";

    /// <summary>
    /// 显示远征界面规则UI；
    /// </summary>
    public const string SHOW_EXPEDTION_REWARD_RULE_PANEL = "SHOW_EXPEDTION_REWARD_RULE_PANEL";

    /// <summary>
    /// 隐藏远征界面规则UI；
    /// </summary>
    public const string HIDE_EXPEDTION_REWARD_RELE_PANEL = "HIDE_EXPEDTION_REWARD_RELE_PANEL";

    /// <summary>
    /// 显示远征奖励队伍信息界面；
    /// </summary>
    public const string SHOW_EXPEDITION_REWARD_PANEL = "SHOW_EXPEDITION_REWARD_PANEL";

    /// <summary>
    /// 隐藏远征奖励队伍信息界面；
    /// </summary>
    public const string HIDE_EXPEDITION_REWARD_PANEL = "HIDE_EXPEDITION_REWARD_PANEL";

    /// <summary>
    /// 显示远征队伍信息界面；
    /// </summary>
    public const string SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL = "SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL";

    /// <summary>
    /// 隐藏远征队伍信息界面；
    /// </summary>
    public const string HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL = "HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL";

    /// <summary>
    /// 显示远征领取奖励界面
    /// </summary>
    public const string SHOW_GET_EXPEDITION_REWARD_PANEL = "SHOW_GET_EXPEDITION_REWARD_PANEL";

    /// <summary>
    /// 隐藏远征领取奖励界面；
    /// </summary>
    public const string HIDE_GET_EXPEDITION_REWARD_PANEL = "HIDE_GET_EXPEDITION_REWARD_PANEL";

    /// <summary>
    /// 进入远征；
    /// </summary>
    public const string ENGER_EXPEDITION_DOTA = "ENGER_EXPEDITION_DOTA";

    /// <summary>
    /// 恢复顶部距离；
    /// </summary>
    public const string RESET_EXPEDITIONPANEL_POS = "RESET_EXPEDITIONPANEL_POS";
}
