/*
 * Shows one mail in full: title, body text, sender, attachments and a button whose label says
 * whether there are items to collect. UpdateContent must run the body step before the sender and
 * attachment steps. Both of those shift down by however much the body label has grown past the
 * height captured in Awake. Confirming an unread mail saves its attachments in MailManager and
 * sends READ_MAIL, and MailMediator shows them once the read succeeds; every close path goes
 * through ToClosePanel.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class MailDetails : Panel
{
    private Layout_MailDetails _mLayout;
    private MailAttachments _goAttachments;
    private NetProtocol.Update_mailsDown _mail;
    /// <summary>
    /// Body label height before any text is set; it is the baseline for the downward shifts.
    /// </summary>
    private int _initContentHeight;

    public UILabel labelTitle { get { return _layout.labelTitle; } }
    public UISprite spriteTitleBg { get { return _layout.spriteTitleBg; } }
    public UILabel labelContent { get { return _layout.labelContent; } }
    public UILabel labelSender { get { return _layout.labelSender; } }
    public UILabel labelRead { get { return _layout.labelRead; } }
    public MailAttachments goAttachments
    {
        get
        {
            if (_goAttachments == null)
            {
                // Fetched once from the layout's attachment object and kept.
                _goAttachments = Pool.GetComponent<MailAttachments>(_layout.goAttachments);
            }

            return _goAttachments;
        }
    }
    public UIButton buttonRead { get { return _layout.buttonRead; } }
    public UIButton buttonClose { get { return _layout.buttonClose; } }

    public void UpdateContent(NetProtocol.Update_mailsDown mail)
    {
        _mail = mail;
        _UpdateTitle();
        _UpdateMailContent();
        _UpdateSender();
        _UpdateAttachments();
        _UpdateReadBtn();
    }

    private Layout_MailDetails _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailDetails>();
            }

            return _mLayout;
        }
    }

    protected override void _PreStart()
    {
        base._PreStart();
    }

    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(buttonClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead).onClick += _OnClickRead;
        // Clicking the background mask closes the panel the same way as the close button.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(buttonClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(buttonRead).onClick -= _OnClickRead;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        base._Dispose();
    }

    protected void Awake()
    {
        base.Awake();
        _initContentHeight = labelContent.height;
    }
    private void _UpdateTitle()
    {
        if (_mail != null)
        {
            labelTitle.text = _mail.title;
        }
    }

    private void _UpdateMailContent()
    {
        if (_mail != null)
        {
            // The body comes from MailManager's content cache; if it is not there, the label keeps
            // its previous text.
            NetProtocol.Update_mail_content_down mailContent = MailManager.instance.mailContents.Find(m => m.mail_id==_mail.mail_id);
            if (mailContent != null)
            {
                labelContent.text = mailContent.content;
            }
        }
    }

    private void _UpdateSender()
    {
        if (_mail != null)
        {
            labelSender.text = _mail.sender;
            // Moves the sender down by the body's growth, e.g. a body 160 high against a starting
            // height of 100 lowers it by 60.
            labelSender.transform.localPosition = new Vector3 { x = labelSender.transform.localPosition.x, y = labelSender.transform.localPosition.y- (labelContent.height- _initContentHeight), z = labelSender.transform.localPosition.z };
        }
    }

    private void _UpdateAttachments()
    {
        if (_mail != null)
        {
            if (_mail.mail_attach_items.Length > 0)
            {
                goAttachments.gameObject.SetActive(true);
                // Positioned before filling, using the same growth as the sender so the block
                // stays under the body text.
                _UpdateAttachmentsPosition();
                goAttachments.UpdateContent(_mail.mail_attach_items);
            }
            else
            {
                goAttachments.gameObject.SetActive(false);
            }
        }
    }

    private void _UpdateAttachmentsPosition()
    {
        goAttachments.transform.localPosition = new Vector3 { x = goAttachments.transform.localPosition.x, y = goAttachments.transform.localPosition.y - (labelContent.height - _initContentHeight), z =goAttachments.transform.localPosition.z };

    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    private void _OnClickRead(GameObject go)
    {
        Audio.PlayClickOk();
        // Only unread mail is reported as read. The attachments are copied first as template id
        // and count pairs so the alert shown after READ_MAIL_COMPLETE can list them. An unread
        // mail with no attachments leaves an empty list, which shows no alert.
        if (_mail.status == (int)NetProtocol.MailStatus.UNREAD)
        {
            MailManager.instance.lastMailAttachments = new List<KeyValuePair<int, int>>();
            foreach (NetProtocol.Mail_attach_items item in _mail.mail_attach_items)
            {
                MailManager.instance.lastMailAttachments.Add(new KeyValuePair<int, int>(item.tplId, item.count));
            }
            Facade.Instance.SendNotification(MailNotes.READ_MAIL, _mail.mail_id);
        }
        ToClosePanel();
    }

    private bool _CanRead()
    {
        // True only for unread mail that carries attachments, which selects the pick label over
        // the confirm label.
        return _mail.status == (int)NetProtocol.MailStatus.UNREAD && _mail.mail_attach_items.Length > 0;
    }

    private void _UpdateReadBtn()
    {
        if (_CanRead())
        {
            labelRead.text = Basic.Managers.OTManager.Get("mail_panel_button_pick");
        }
        else
        {
            labelRead.text = Basic.Managers.OTManager.Get("mail_panel_button_confirm");
        }
    }
}
