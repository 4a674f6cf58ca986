/*
 * Keeps the announcement list panel and the description view across notifications, taking both
 * from Pool by prefab name. SHOW and HIDE create or recycle the list panel, and the description
 * view is created on demand with the clicked entity. Both views are held in fields, so a repeated
 * show does not create a second copy.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;

public class AnnouncementMediator : Mediator
{
    private AnnouncementPanel _UI;
    public static string NAME = "AnnouncementMediator";
    private AnnouncementDescView _DescView;
    public AnnouncementMediator() : base(NAME)
    {
    }

    public override void OnRemove()
    {
        if (_UI != null)
        {
            Pool.Recycle(_UI.gameObject);
            _UI = null;
        }
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> msg = new List<string>();
        msg.Add(AnnouncementNotes.CREATE_DESC);
        msg.Add(AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL);
        msg.Add(AnnouncementNotes.HIDE_ANNOUNCEMENT_PANEL);
        msg.Add(AnnouncementNotes.SHOW_DESCVIEW_PANEL);
        return msg;
    }
    public override void HandleNotification(INotification notification)
    {
        // Body is cast once up front. Only the SHOW_DESCVIEW_PANEL branch uses it, and for other
        // notifications it may be null.
        AnnouncementTplItem entity = notification.Body as AnnouncementTplItem;

        switch (notification.Name)
        {
            case AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL:
                if (null == _UI)
                {
                    _UI = Pool.GetUI<AnnouncementPanel>("GUI_AnnouncementPanel");
                    _UI.setData();
                }
                break;
            case AnnouncementNotes.HIDE_ANNOUNCEMENT_PANEL:
                if (null != _UI)
                {
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                }
                break;
            case AnnouncementNotes.SHOW_DESCVIEW_PANEL:
                // The entity is assigned only when the view is first created; while _DescView is
                // set, later requests leave the view unchanged.
                if (null == _DescView)
                {
                    _DescView = Pool.GetUI<AnnouncementDescView>("GUI_AnnouncementActionDesc");
                    _DescView.entity = entity;
                }
                break;
        }
    }
}
