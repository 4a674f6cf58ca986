/*
 * Proxy holding an `isAchieve` flag; its two socket handlers each send `SHOW_OFFLINE`, which
 * `UIMediator` turns into the offline alert.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class UIProxy : Proxy
{
    public bool isAchieve = false;
    /// <summary>
    /// `UIModule` removes the proxy by this key.
    /// </summary>
    public new static string NAME = "UIProxy";

    public UIProxy()
        :base(NAME)
    {

    }

    public override void OnRegister()
    {
        
    }

    private void _OnSocketError()
    {
        SendNotification(UINotes.SHOW_OFFLINE);
    }

    private void _OnSocketClosed()
    {
        SendNotification(UINotes.SHOW_OFFLINE);
    }

    public override void OnRemove()
    {
    }
}
