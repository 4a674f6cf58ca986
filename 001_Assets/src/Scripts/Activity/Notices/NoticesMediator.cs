/*
 * Drives the notices panel through four notifications. PRE_NOTICES builds the panel hidden and
 * fills it. SHOW_NOTICES_PANEL, sent after the first image loads, activates it. UPDATE_NOTICES
 * moves to a dot's index, and HIDE_NOTICES_PANEL returns the panel to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

class NoticesMediator : PureMVC.Patterns.Mediator
{
    public static string NAME = "InnerNoticesMediator";

    public NoticesMediator() : base(NAME) { }

    private int type;
    NoticesPanel _panel;

    override public void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> restult = new List<string>();
        restult.Add(NoticesNotes.HIDE_NOTICES_PANEL);
        restult.Add(NoticesNotes.SHOW_NOTICES_PANEL);
        restult.Add(NoticesNotes.UPDATE_NOTICES);
        restult.Add(NoticesNotes.PRE_NOTICES);
        return restult;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NoticesNotes.PRE_NOTICES:
                // The panel is created only once per show cycle and kept inactive until its first
                // image arrives.
                if (_panel == null)
                {
                    GameObject obj = Pool.GetUI("GUI_Notices");
                    obj.SetActive(false);
                    _panel = obj.GetComponent<NoticesPanel>();
                }
                //把数据传过去刷新
                _panel.updateNotices();
                break;

            case NoticesNotes.SHOW_NOTICES_PANEL:
                // Any open Panel blocks showing the notices panel; it stays hidden.
                if (Panel.allPanels.Count > 0) return;//当前还有其他的界面，就别显示出来
                if (_panel != null)
                {
                    _panel.gameObject.SetActive(true);
                }
                break;
            case NoticesNotes.HIDE_NOTICES_PANEL:
                if (_panel != null)
                {
                    // Clearing _panel makes the next PRE_NOTICES take a new panel from the pool.
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                }
                break;

            case NoticesNotes.UPDATE_NOTICES:
                if (_panel != null)
                {
                    // The body must be a boxed int, as NoticePoint sends it.
                    int index = (int)notification.Body;
                    _panel.MoveTo(index);
                }
                break;
        }
    }
}
