/*
 * Shows the player's mail list and handles its two buttons. _Init loads two localized messages,
 * hooks the cancel and read-all clicks, warns when the list has reached 100 mails, and then builds
 * the list. UpdateMails fills the grid from MailManager and records whether any listed mail
 * carries attachments. Read-all uses that flag to choose between an immediate READ_ALL_MAIL
 * notification and a confirmation alert. Cancel sends HIDE_MAIL_PANEL, and _Dispose detaches the
 * handlers that _Init attached.
 */
using UnityEngine;
using Basic.Net;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;

public class MailPanel : Panel
{
    private Layout_MailPanel _mLayout;
    
    private string _sureToReceviceAllMail;
    private string _haveNoMail;

    /// <summary>
    /// Set by UpdateMails and read on each read-all click, so it reflects the list as last built.
    /// </summary>
    private bool _ifHaveAttachments;
    
    public MailPanel()
    {
    }
    
    private Layout_MailPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_MailPanel>();
            }
    		
            return _mLayout;
        }
    }
    
    public AsynPhalanx phalanx { get { return _layout.phalanx; } }
    public UIButton btnCancel { get { return _layout.btnCancel; } }
    public UIButton btnReadAll { get { return _layout.btnReadAll; } }
    
    protected override void _Init()
    {
        _sureToReceviceAllMail = OTManager.Get("sure_to_recevice_all_mail");
        _haveNoMail = OTManager.Get("no_mail");

        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll).onClick += _OnClickBtnReadAll;
        _CheckMailFull();
        UpdateMails();
    }

    private void _CheckMailFull()
    {
        // The notice is shown at a count of 100 or more, and only when the panel initialises.
        // Nothing here stops more mail from arriving.
        if (MailManager.instance.mails.Count >= 100)
        {
            Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("mails_full"), null);
        }
    }

    public void UpdateMails()
    {
        // Cleared before the rebuild so that a true value from an earlier list, whose attachment
        // mails have since gone, does not survive.
        _ifHaveAttachments = false;
        phalanx.Build<MailItem, Update_mailsDown>(100, 1, MailManager.instance.mails.ToArray());

        // Indexes mails by the same position as each built item, so the check relies on the items
        // lining up one-to-one with MailManager.instance.mails.
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            if(MailManager.instance.mails[i].mail_attach_items.Length > 0)
            {
                _ifHaveAttachments = true;
            }
        }
    }
    
    private void _OnClickBtnReadAll(GameObject go)
    {
        Audio.PlayClickOk();

        if(MailManager.instance.isHaveReadableMail)
        {
            // With attachments, the notification is deferred to the alert's callback. Without
            // them, it is sent at once.
            if (_ifHaveAttachments)
            {
                GameObject alert = Pool.GetUI("GUI_Alert");
                alert.GetComponent<Alert>().SetAlertInfo(_sureToReceviceAllMail, () => { Facade.Instance.SendNotification("READ_ALL_MAIL"); }, null);
            }
            else
            {
                Facade.Instance.SendNotification("READ_ALL_MAIL");
            }
        }
        else
        {
            GameObject go2 = Pool.GetUI("GUI_Notify");
            Notify notify = Pool.GetComponent<Notify>(go2);

            notify.SetNotify(_haveNoMail, null);
        }
    }
    
    private void _OnClickBtnCancel(GameObject go)
    {
        Audio.PlayClickClose();
        
        Facade.Instance.SendNotification("HIDE_MAIL_PANEL");
    }
    
    /// <summary>
    /// Must remove exactly the handlers added in _Init, or the listeners keep calling into this
    /// panel.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnReadAll).onClick -= _OnClickBtnReadAll;
    }
}
