/*
 * One row of the server list: UpdateItem stores a ServerList entry and fills the labels with
 * localised text, the state text keyed as server_state_ plus the status. Clicking the row asks
 * LoginProxy to refresh the list when status is 0, 1 or 4, makes the entry the AccountManager's
 * game server, then sends UPDATE_SERVER and HIDE_SELECT_PANEL. The click handler is added in Awake
 * and removed in OnDestroy.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

public class ServerItem : MonoBehaviour
{
    Layout_ServerItem _mLayout;
    Layout_ServerItem _layout { get { if (_mLayout == null)_mLayout = GetComponent<Layout_ServerItem>(); return _mLayout; } }
    public UILabel servers { get { return _layout.servers; } }
    public UILabel state { get { return _layout.state; } }

    ServerList _item;

    /// <summary>
    /// Looked up once, when the component instance is constructed.
    /// </summary>
    LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickSelect;
    }

    private void OnClickSelect(GameObject go)
    {
        if (_item.status == 0 || _item.status == 4 || _item.status == 1)
        {
            proxy.ReflushServerList();
        }
        AccountManager.instance.gameServer = _item;
        Facade.Instance.SendNotification("UPDATE_SERVER");
        Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
    }

    public void UpdateItem(ServerList item)
    {
        _item = item;
        servers.text = OTManager.Get("server_number_name",item.serverNo.ToString(), item.serverName);
        state.text = OTManager.Get("server_state_" + item.status);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= OnClickSelect;
    }
}
