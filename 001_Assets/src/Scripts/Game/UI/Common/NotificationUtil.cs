// Notifications that the expedition's reward panels send to close themselves.
public static class NotificationUtil
{
    public const string HIDE_EXPEDITION_REWARD_PANEL = ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL;
    public const string HIDE_EXPEDTION_REWARD_RELE_PANEL = ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL;
}
