// The notifications that the lottery and lost-QTE files send under the name Notes: the lottery's own (LotteryNotes) and those of the tasks and lost QTE.
public class Notes : LotteryNotes
{
    public const string TASK_HIDE_TARGET_PANEL = TaskNotes.TASK_HIDE_TARGET_PANEL;
    public const string HIDE_FLASH_CARD_FX = LostQteNotes.HIDE_FLASH_CARD_FX;
    public const string HIDE_QTE_FX = LostQteNotes.HIDE_QTE_FX;
    public const string SHOW_HELP_PANEL = LostQteNotes.SHOW_HELP_PANEL;
    public const string UPDATE_LOST_QTE_PANEL = LostQteNotes.UPDATE_LOST_QTE_PANEL;
}
