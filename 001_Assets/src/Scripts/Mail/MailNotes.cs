/// <summary>
/// Notification names shared by the mail mediator, proxy, command and panels; MailMediator listens
/// for five of them, and READ_MAIL and READ_ALL_MAIL run CmdReadMail.
/// </summary>
public class MailNotes
{

    public const string SHOW_MAIL_PANEL = "SHOW_MAIL_PANEL";
    public const string HIDE_MAIL_PANEL = "HIDE_MAIL_PANEL";
    public const string UPDATE_MAILS = "UPDATE_MAILS";
    public const string READ_MAIL = "READ_MAIL";
    public const string READ_ALL_MAIL = "READ_ALL_MAIL";
    public const string READ_MAIL_COMPLETE = "READ_MAIL_COMPLETE";
    public const string SHOW_MAIL_DETAILS_PANEL = "SHOW_MAIL_DETAILS_PANEL";
}
