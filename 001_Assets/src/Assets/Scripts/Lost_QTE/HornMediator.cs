/*
 * A mediator that moves the horn panel to the newest message when the SYSTEM_NOTICE notification
 * arrives. It reaches the panel through the static _hornPanel, which HornPanel.Awake fills, and
 * reads the message list from HornProxy through the facade.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class HornMediator : Mediator
{

    public static string NAME = "HornMediator";

    /// <summary>
    /// This is static and set by HornPanel.Awake, so it stays null until a horn panel has woken,
    /// and the null check below skips the update in that case.
    /// </summary>
    public static HornPanel _hornPanel;

    public HornMediator() : base(NAME)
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
        notes.Add(HornNotes.SYSTEM_NOTICE);
        notes.Add(HornNotes.SHOW_HORN_PANEL);
        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        HornProxy proxy = Facade.RetrieveProxy(HornProxy.NAME) as HornProxy;

        switch (notification.Name)
        {

            case HornNotes.SYSTEM_NOTICE:
                if (_hornPanel != null)
                {
                    // The newest message is the last list entry, because HornProxy appends to the
                    // end; with three messages stored the index becomes 2.
                    _hornPanel.UpdateIndex(proxy.txtSave.Count - 1);
                }
               
                break;
        }
    }
}
