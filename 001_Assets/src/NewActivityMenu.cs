/*
 * Drives one entry in the activity menu list. UpdateContent records the activity id, takes its
 * name from the config, greys the button out when this entry is the selected activity, and shows
 * the hot flag when any of its rewards can be claimed. Clicking an entry stores its id as the
 * proxy's current selection and sends UPDATE_NEW_ACTIVITY_PANEL. The mediator turns that into a
 * full panel refresh, which rebuilds every entry's enabled state and the details view. Start and
 * OnDestroy attach and detach the click handler as a pair.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class NewActivityMenu : MonoBehaviour
{
    private Layout_NewActivityMenu _mLayout;

    private NewActivityManager.GoingActivity _data;

    private int _activityId;

    private NewActivityProxy _proxy;

    private Layout_NewActivityMenu _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewActivityMenu>();
            }
            
            return _mLayout;
        }
    }

    public NewActivityManager.GoingActivity data
    {
        get { return _data; }
        set { _data = value; }
    }
    
    public UILabel activityNameLabel { get { return _layout.activityNameLabel; } }

    public UISprite hotFlag { get { return _layout.hotFlag; } }

    public int activityId
    {
        get { return _activityId; }
        private set { _activityId = value; }
    }

    public NewActivityProxy proxy
    {
        get
        {
            if(_proxy == null)
            {
                _proxy = Facade.Instance.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;
            }

            return _proxy;
        }
    }

	void Start () {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickThis;
	}
    
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickThis;
    }

    public void UpdateContent(NewActivityManager.GoingActivity down)
    {
        // The id is stored before the config check, so a click still selects this activity even
        // when its config is missing and the label keeps its old text.
        activityId = down.id;

        Activity a = NewActivityManager.instance.GetActivityCfg(down.id);
        if (null == a)
        {
            return;
        }

        _UpdateFocuStatus();

        activityNameLabel.text = a.activityName;

        hotFlag.gameObject.SetActive(NewActivityManager.instance.IsAnyRewardsCanClaim(down));
    }

    private void _UpdateFocuStatus()
    {
        // The selected entry is disabled, which marks it as current and blocks a redundant
        // reselect.
        if (activityId == proxy.currentActivityId)
        {
            GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            GetComponent<UIButton>().isEnabled = true;
        }
    }
    
    private void _OnClickThis(GameObject go)
    {
        Audio.PlayClickOk();

        // The selection lives in the shared proxy, so the panel reads it during the refresh that
        // this notification triggers.
        proxy.currentActivityId = _activityId;
        Facade.Instance.SendNotification(NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL);
    }
}
