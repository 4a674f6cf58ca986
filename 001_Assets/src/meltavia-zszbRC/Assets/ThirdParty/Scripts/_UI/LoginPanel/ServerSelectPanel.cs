/*
 * Server selection panel: _Init fills a PhalanxTeam grid with one ServerItem per LoginProxy server
 * entry, shows the currently chosen game server's number, name and state, and resets the scroll
 * view. The button keeps the current server, refreshing the list first when its status is 0, 1 or
 * 4, and sends UPDATE_SERVER and HIDE_SELECT_PANEL just as a row click does. The button handler is
 * attached in _Init and detached in _Dispose.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

public class ServerSelectPanel : Panel
{
    Layout_ServerSelectPanel _mLayout;
    Layout_ServerSelectPanel _layout { get { if (_mLayout == null)_mLayout = GetComponent<Layout_ServerSelectPanel>(); return _mLayout; } }
    public UIButton btntext { get { return _layout.btntext; } }
    public UILabel server { get { return _layout.server; } }
    public UILabel state { get { return _layout.state; } }
    public PhalanxTeam ph { get { return _layout.ph; } }
    public UIScrollView uiScrollView { get { return _layout.uiScrollView; } }

    int id;
    LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btntext).onClick += _OnClickBtnChangeText;
        if (proxy.serverLists.Length > 0)
        {
            // The grid is sized to the server count with 1 as the middle argument, and item i is
            // filled from serverLists[i]; with an empty list the grid is left as it was.
            ph.Reset(proxy.serverLists.Length, 1, proxy.serverLists.Length);
            for (int i = 0; i < proxy.serverLists.Length; i++)
            {
                Pool.GetComponent<ServerItem>(ph.items[i]).UpdateItem(proxy.serverLists[i]);
            }
        }
        if (AccountManager.instance.gameServer != null)
        {
            // Uses the same localisation keys as ServerItem, so the header matches the row text.
            server.text = Basic.Managers.OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(), AccountManager.instance.gameServer.serverName);
            state.text = Basic.Managers.OTManager.Get("server_state_" + AccountManager.instance.gameServer.status);
        }
        uiScrollView.ResetPosition();
    }

    private void _OnClickBtnChangeText(GameObject go)
    {
        if (AccountManager.instance.gameServer.status == 0 || AccountManager.instance.gameServer.status == 4 || AccountManager.instance.gameServer.status == 1)
        {
            proxy.ReflushServerList();
        }
        Facade.Instance.SendNotification("UPDATE_SERVER");
        Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btntext).onClick -= _OnClickBtnChangeText;
    }
}
