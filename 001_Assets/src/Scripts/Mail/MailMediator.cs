/*
 * Connects mail notifications to the mail UI. It keeps the mail box panel from SHOW_MAIL_PANEL
 * until HIDE_MAIL_PANEL, so UPDATE_MAILS only refreshes a panel that is open. It also opens
 * MailDetails for the mail whose id MailManager.showingMailId holds. After a successful read, it
 * shows an alert listing the attachments MailDetails saved.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using System.Collections.Generic;

public class MailMediator : Mediator
{
    /// <summary>
    /// Hides the base NAME; RemoveMediator in MailModule finds the mediator by this value.
    /// </summary>
    public static new string NAME = "MailMediator";

    private MailPanel _mailPanel;

    public MailMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();
        notes.Add(MailNotes.SHOW_MAIL_PANEL);
        notes.Add(MailNotes.HIDE_MAIL_PANEL);
        notes.Add(MailNotes.READ_MAIL_COMPLETE);
        notes.Add(MailNotes.UPDATE_MAILS);
        notes.Add(MailNotes.SHOW_MAIL_DETAILS_PANEL);

        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MailNotes.SHOW_MAIL_PANEL:
                GameObject mailBoxGameObject = Pool.GetUI("GUI_MailBox");
                _mailPanel = mailBoxGameObject.GetComponent<MailPanel>();
                break;
            case MailNotes.HIDE_MAIL_PANEL:
                if (_mailPanel != null)
                {
                    _mailPanel.ToClosePanel();
                    // Cleared after closing so later UPDATE_MAILS notes do not reach a closed
                    // panel.
                    _mailPanel = null;
                }
                break;
            case MailNotes.UPDATE_MAILS:
                if (_mailPanel != null)
                {
                    _mailPanel.UpdateMails();
                }
                break;
            case MailNotes.READ_MAIL_COMPLETE:
                _ShowConfirmPanel();
                break;
            case MailNotes.SHOW_MAIL_DETAILS_PANEL:
                _ShowMailDetailsPanel();
                break;
            default:
                break;
        }
    }

    private void _ShowMailDetailsPanel()
    {
        NetProtocol.Update_mailsDown mail = MailManager.instance.mails.Find(m => m.mail_id == MailManager.instance.showingMailId);
        // If no listed mail has that id, nothing opens.
        if (mail != null)
        {
            GameObject mailDetailsGameObject = Pool.GetUI("GUI_MailDetails");
            MailDetails mailDetails = mailDetailsGameObject.GetComponent<MailDetails>();
            mailDetails.UpdateContent(mail);
        }
    }

    private void _ShowConfirmPanel()
    {
        // Nulled after showing so a later READ_MAIL_COMPLETE, such as one from reading all mail,
        // does not announce the same items again.
        if (MailManager.instance.lastMailAttachments != null && MailManager.instance.lastMailAttachments.Count > 0)
        {
            GameObject alertPanel = Pool.GetUI("GUI_AlertPanel");
            alertPanel.GetComponent<AlertPanel>().SetAlertInfo(Basic.Managers.OTManager.Get("had_recevice_mail"), MailManager.instance.lastMailAttachments);
            MailManager.instance.lastMailAttachments = null;
        }
    }

}
