/*
 * Hosts the activity menu and the detail view. _Init hides the body, hooks the close button,
 * subscribes to NewActivityManager's update event, requests the list, and draws at once from
 * whatever data the manager already holds. Every refresh, whether from that event or from
 * UpdateContent, shows the body only when activities exist, repairs the selected id, rebuilds the
 * menu entries, and fills the details for the selected activity. Closing sends
 * HIDE_NEW_ACTIVITY_PANEL, and the mediator then calls ToClosePanel.
 */
using System;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class NewActivityPanel : Panel
{
    private Layout_NewActivityPanel _mLayout;

    private NewActivityDetails _details;

    private NewActivityProxy _proxy;

    private bool _isOpened;

    private Layout_NewActivityPanel _layout
    {
        get
        {
            if(null == _mLayout)
            {
                _mLayout = GetComponent<Layout_NewActivityPanel>();
            }
            
            return _mLayout;
        }
    }

    public GameObject body { get { return _layout.body; } }
    public UIButton closeBtn { get { return _layout.closeBtn; } }
    public PhalanxBox menus { get { return _layout.menus; } }
    public NewActivityDetails details
    {
        get
        {
            if(null == _details)
            {
                _details = Pool.GetComponent<NewActivityDetails>(_layout.details);
            }

            return _details;
        }
    }
    public UIScrollView mainView { get { return _layout.mainView; } }

    public NewActivityProxy proxy
    {
        get
        {
            if(null == _proxy)
            {
                _proxy = Facade.Instance.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;
            }

            return _proxy;
        }
    }

    protected override void _Init()
    {
        base._Init();
        
        HideBody();
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickCloseBtn;
        EventManager.instance.AddEventListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated, false, false);
        Facade.Instance.SendNotification(NewActivityNotes.GET_NEW_ACTIVITY_LIST);
        // Draws immediately from cached data. When the list request answers and the manager raises
        // its event, _OnActivityUpdated runs again.
        _OnActivityUpdated();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickCloseBtn;
        // Must match the AddEventListener in _Init, or the manager keeps calling a disposed panel.
        EventManager.instance.RemoveEventListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated);

        base._Dispose();
    }

    public void ShowBody()
    {
        if(null != body)
        {
            // The body is visible only when the list is non-empty, so an empty list shows just the
            // frame and close button.
            body.SetActive(NewActivityManager.instance.activityList.Count > 0);
        }
    }
    
    public void HideBody()
    {
        if(null != body)
        {
            body.SetActive(false);
        }
    }

    public void UpdateContent()
    {
        _OnActivityUpdated();
    }

    private void _UpdateMenuPortion()
    {
        // One column with one row per activity, so menus.items[i] pairs with activityList[i].
        menus.Reset(NewActivityManager.instance.activityList.Count, 1, NewActivityManager.instance.activityList.Count);

        for (int i = 0; i < menus.items.Count; i++)
        {
            NewActivityMenu menu = Pool.GetComponent<NewActivityMenu>(menus.items[i]);

            menu.UpdateContent(NewActivityManager.instance.activityList[i]);
        }
    }

    private void _UpdateMainPortion()
    {

        NewActivityManager.GoingActivity activity = NewActivityManager.instance.activityList.Find(item => item.id == proxy.currentActivityId);
        details.GetComponent<NewActivityDetails>().UpdateContent(activity);
    }

    private void _UpdateCurrentActivityId()
    {
        // A selection that is still in the list is kept. Otherwise the first activity is chosen,
        // or 0 when the list is empty. For example, if selected id 7 disappears from [3, 5], the
        // selection becomes 3.
        if (NewActivityManager.instance.activityList.Find(item => item.id == proxy.currentActivityId) != null)
        {
            return;
        }

        if (NewActivityManager.instance.activityList.Count > 0)
        {
            proxy.currentActivityId = NewActivityManager.instance.activityList[0].id;
        }
        else
        {
            proxy.currentActivityId = 0;
        }
    }

    private void _OnActivityUpdated()
    {
        ShowBody();
        // Must run before both rebuilds, because the menu's disabled entry and the details both
        // read currentActivityId.
        _UpdateCurrentActivityId();
        _UpdateMenuPortion();
        _UpdateMainPortion();
    }

    private void _OnClickCloseBtn(GameObject go)
    {
        Facade.Instance.SendNotification(NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL);
    }
}
