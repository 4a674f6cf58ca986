/*
 * PureMVC mediator that turns three UI notifications into pooled UI. `SHOW_OFFLINE` opens
 * `GUI_Alert` with the offline text and asks the socket to reconnect when that alert closes.
 * `SHOW_PSD_SEND` opens `GUI_PsdSend`. `SHOW_ALERT` opens `GUI_Alert` with the notification body
 * as text. `UIModule` registers and removes it under `NAME`.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;

public class UIMediator : Mediator
{
    public new static string NAME = "UIMediator";

    private static Dictionary<string, int> hammerVectors;

    private static System.Action _connectHandle;


    public UIMediator()
        : base(NAME)
    {

    }

    /// <summary>
    /// Only these three names are routed to `HandleNotification`.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(UINotes.SHOW_OFFLINE);
        list.Add(UINotes.SHOW_PSD_SEND);
        list.Add(UINotes.SHOW_ALERT);

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UINotes.SHOW_OFFLINE:

                GameObject go = Pool.GetUI("GUI_Alert");
                Alert alert = go.GetComponent<Alert>();
                alert.content = OTManager.Get("net_offline");
                // Reconnection is deferred until the user closes the alert.
                alert.RegisterOnClose(delegate()
                {
                    SocketManager.instance.Reconnect();
                });
                break;

            case UINotes.SHOW_PSD_SEND:
                GameObject goPsdSend = Pool.GetUI("GUI_PsdSend");
                break;

            case UINotes.SHOW_ALERT:
                go = Pool.GetUI("GUI_Alert");
                alert = go.GetComponent<Alert>();
                // A body that is not a string makes the content null.
                alert.content = notification.Body as string;
                break;
        }

    }
}
