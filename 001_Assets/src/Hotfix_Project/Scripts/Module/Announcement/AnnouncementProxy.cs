/*
 * Requests announcement data from the server as soon as the facade registers this proxy, by
 * sending protocol message 17003 with a null body.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;

public class AnnouncementProxy : Proxy
{
    public static string NAME = "AnnouncementProxy";

    public AnnouncementProxy() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        GetAnnouncement();
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }

    public void GetAnnouncement()
    {
        ProtocolManager.instance.SendMessage(17003, null);
    }
}
