/// <summary>
/// Notification names for the Lost-QTE feature, and LostQteMediator subscribes to every one.
/// LostQteProxy sends INIT_FLASH_CARD_PANEL and UPDATE_FLASH_CARD_PANEL with a card id, and
/// SHOW_FX_AFTER_BUY_SUCCESS with the bought card id. FlashCard sends SHOW_DETAIL_FLASH_CARD with
/// its id. SHOW_HELP_PANEL carries a bool.
/// </summary>
internal class LostQteNotes
{
    public const string SHOW_HOLLY_SKILL_PANEL = "SHOW_HOLLY_SKILL_PANEL";
    public const string HIDE_HOLLY_SKILL_PANEL = "HIDE_HOLLY_SKILL_PANEL";

    public const string SHOW_FLASH_CARD_PANEL = "SHOW_FLASH_CARD_PANEL";
    public const string INIT_FLASH_CARD_PANEL = "INIT_FLASH_CARD_PANEL";
    public const string UPDATE_FLASH_CARD_PANEL = "UPDATE_FLASH_CARD_PANEL";
    public const string SHOW_DETAIL_FLASH_CARD = "SHOW_DETAIL_FLASH_CARD";

    public const string SHOW_LOST_QTE_PANEL = "SHOW_LOST_QTE_PANEL";
    public const string UPDATE_LOST_QTE_PANEL = "UPDATE_LOST_QTE_PANEL";

    public const string SHOW_HELP_PANEL = "SHOW_HELP_PANEL";

    public const string HIDE_FLASH_CARD_FX = "HIDE_FLASH_CARD_FX";
    public const string SHOW_FLASH_CARD_FX = "SHOW_FLASH_CARD_FX";

    public const string HIDE_QTE_FX = "HIDE_QTE_FX";

    public const string CHANGE_TIME_UPDATE_PANEL = "CHANGE_TIME_UPDATE_PANEL";

    public const string SHOW_FX_AFTER_BUY_SUCCESS = "SHOW_FX_AFTER_BUY_SUCCESS";
}
