/*
 * One row of the mail list, showing title, sender, date and an icon chosen from the mail's
 * attachments or its read state. Setting data redraws the row whenever the value is not null,
 * including when the same mail is set again. A click opens MailDetails at once if MailManager
 * already holds the body. Otherwise it records showingMailId and asks the server, and the details
 * open later when MailProxy sees the contents arrive.
 */
using System;
using UnityEngine;

public class MailItem : MonoBehaviour, IAsynPhalanxItem<NetProtocol.Update_mailsDown>
{
    private Layout_MailItem _mLayout;
    private NetProtocol.Update_mailsDown _mail;

    public UILabel labelTitle { get { return _layout.labelTitle; } }
    public UILabel labelSender { get { return _layout.labelSender; } }
    public UILabel labelDate { get { return _layout.labelDate; } }
    public UISprite spriteIcon { get { return _layout.spriteIcon; } }
    public UISprite spriteBorder { get { return _layout.spriteBorder; } }
    public UISprite spritePart { get { return _layout.spritePart; } }

    public NetProtocol.Update_mailsDown data
    {
        get
        {
            return _mail;
        }
        set
        {
            if (value != _mail)
            {
                _mail = value;
            }
            if (_mail != null)
            {
                UpdateMailItem(_mail);
            }
        }
    }

    private Layout_MailItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailItem>();
            }

            return _mLayout;
        }
    }

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickBtnRead;
    }

    private void _OnClickBtnRead(GameObject go)
    {
        Audio.PlayClickOk();
        // The body is already cached, so details open directly without a request.
        if (MailManager.instance.mailContents.Exists((m) => m.mail_id == _mail.mail_id))
        {
            Pool.GetUI("GUI_MailDetails").GetComponent<MailDetails>().UpdateContent(_mail);
        }
        else
        {
            // Must be set before the request, since the reply path through MailProxy and
            // MailMediator uses it to tell which mail to show.
            MailManager.instance.showingMailId = _mail.mail_id;
            Basic.Managers.ProtocolManager.instance.SendMessage(19006, new NetProtocol.Update_mail_content_up() { mail_id = _mail.mail_id });
        }
    }

    public void UpdateMailItem(NetProtocol.Update_mailsDown mail)
    {
        if(mail == null)
        {
            return;
        }
        _mail = mail;
        _UpdateMailBody();
        _UpdateDate();
        _UpdateIcon();
    }


    private void _UpdateMailBody()
    {
        labelTitle.text = _mail.title;
        labelSender.text = _mail.sender;
    }



    private void _UpdateDate()
    {
        DateTime dt = new DateTime(1970, 1, 1);
        // stamp is seconds since the Unix epoch, scaled by 10,000,000 ticks per second, so a stamp
        // of 86400 lands one day after the epoch. Month and day are printed without zero padding.
        DateTime dd = new DateTime(_mail.stamp * 10000000 + dt.Ticks, DateTimeKind.Utc);
        labelDate.text = string.Empty + dd.Year + "/" + dd.Month + "/" + dd.Day;
    }

    private void _UpdateIcon()
    {
        GoodsEntity itemInfo = null;
        // The first attachment that resolves to a non-money item sets the icon and ends the
        // method; money and unknown ids are passed over.
        foreach (NetProtocol.Mail_attach_items i in _mail.mail_attach_items)
        {
            itemInfo = ItemManager.instance.GetGoodsEntity(i.tplId);
            if (itemInfo != null && itemInfo.type != (int)GoodEnum.MONEY)
            {
                if (!string.IsNullOrEmpty(itemInfo.part))
                {
                    UIUtil.SetChipSprite(spriteIcon, spriteBorder, itemInfo.icon, itemInfo.quality);
                }
                else
                {
                    spriteIcon.type = UISprite.Type.Sliced;
                    spriteBorder.spriteName = "BG01";
                    spriteIcon.spriteName = itemInfo.icon;
                    spriteBorder.color = ItemManager.instance.GetGradeColor(itemInfo.quality);
                }
                spritePart.spriteName = itemInfo.part;
                return;
            }
        }

        // With no such item, the row shows a closed or open letter icon by read status on the BG02
        // frame. The part sprite is cleared so a reused row keeps no old part.
        spriteIcon.type = UISprite.Type.Sliced;
        if (_mail.status == (int)NetProtocol.MailStatus.UNREAD)
        {
            spriteIcon.spriteName = "mailbox_maillist_letter_icon";
        }
        else
        {
            spriteIcon.spriteName = "mailbox_maillist_letter_open_icon";
        }
        spriteBorder.spriteName = "BG02";
        spritePart.spriteName = string.Empty;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickBtnRead;
    }
}
