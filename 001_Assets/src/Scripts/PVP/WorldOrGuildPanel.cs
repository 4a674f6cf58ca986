/*
 * GetFightId stores the record's id. Either share button sends that id with the chosen target and
 * closes the panel, and the close button only closes it.
 */
using PureMVC.Patterns;
using UnityEngine;

// Asks whether to share a fight record to the world or the guild chat (28001 through SHARE_PVP_RECORD).
public class WorldOrGuildPanel : Panel
{
    private long _fightId;

    private Layout_WorldOrGuildPanel _layout
    {
        // Looks the component up on every access, with no caching.
        get { return GetComponent<Layout_WorldOrGuildPanel>(); }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClose;
        Pool.GetComponent<UIEventListener>(_layout.btnWorld).onClick += _OnWorld;
        Pool.GetComponent<UIEventListener>(_layout.btnGuild).onClick += _OnGuild;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClose;
        Pool.GetComponent<UIEventListener>(_layout.btnWorld).onClick -= _OnWorld;
        Pool.GetComponent<UIEventListener>(_layout.btnGuild).onClick -= _OnGuild;
    }

    /// <summary>
    /// Must be called before a share button is used, or the default 0 is sent.
    /// </summary>
    public void GetFightId(long id)
    {
        _fightId = id;
    }

    private void _OnWorld(GameObject go)
    {
        _Share(PVPCmd.ShareType.World);
    }

    private void _OnGuild(GameObject go)
    {
        _Share(PVPCmd.ShareType.Guild);
    }

    private void _Share(PVPCmd.ShareType type)
    {
        // The fight id is the body, and the ShareType's number, as a string, is the notification
        // type.
        Facade.Instance.SendNotification(NotificationConst.SHARE_PVP_RECORD, _fightId, ((int)type).ToString());
        ToClosePanel();
    }

    private void _OnClose(GameObject go)
    {
        ToClosePanel();
    }
}
