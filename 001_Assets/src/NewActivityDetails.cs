/*
 * Fills the detail view for one activity. Awake records each section's design position and label
 * height. UpdateContent looks up the activity's config by id, fills or hides the description,
 * date, condition and progress sections, builds the reward rows, and then shifts the lower
 * sections so that they follow the height changes. A coroutine started in OnEnable rebuilds the
 * date text every second so the countdown stays current. Each reward row is a NewActivityReward,
 * given this activity and its config.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net;
using NetProtocol;
using UnityEngine;

public class NewActivityDetails : MonoBehaviour
{
    private const int MAX_COLUMNS_NUM = 5;
    private const int BLANK = 110;
    private Layout_NewActivityDetails _mLayout;
    private NewActivityManager.GoingActivity _currentActivity;
    private Activity _currentEntity;
    /// <summary>
    /// The _init* fields are baselines captured once in Awake. _UpdatePosition measures every later
    /// shift against them rather than against the current positions.
    /// </summary>
    private Vector3 _initActivityNameLocation;
    private Vector3 _initActivityDescLocation;
    private int _initActivityDescHeight;
    private Vector3 _initActivityDateLocation;
    private int _initActivityDateHeight;
    private Vector3 _initActivityContentDescLocation;
    private int _initActivityContentDescHeight;
    private Vector3 _initActivityProgressDescLocation;
    private int _initActivityProgressDescHeight;
    private Vector3 _initRewardsLocation;
    
    private Layout_NewActivityDetails _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewActivityDetails>();
            }
            
            return _mLayout;
        }
    }
    
    public GameObject goActivityDesc { get { return _layout.goActivityDesc; } }
    public GameObject goActivityContent { get { return _layout.goActivityContent; } }
    public GameObject goActivityDate { get { return _layout.goActivityDate; } }
    public GameObject goActivityProgress { get { return _layout.goActivityProgress; } }
    public GameObject goRewards { get { return _layout.goRewards; } }

    public UILabel activityName { get { return _layout.activityName; } }
    public UILabel activityDesc { get { return _layout.activityDesc; } }
    public UILabel activityDate { get { return _layout.activityDate; } }
    public UILabel activityContentDesc { get { return _layout.activityContentDesc; } }
    public UILabel activityProgressDesc { get { return _layout.activityProgressDesc; } }

    public PhalanxBox rewards { get { return _layout.rewards; } }
    public NewActivityManager.GoingActivity currentActivity 
    { 
        get { return _currentActivity; }
        private set { _currentActivity = value; }
    }
    public Activity currentEntity 
    { 
        get { return _currentEntity; } 
        private set { _currentEntity = value; } 
    }

    void Awake()
    {
        _InitPosition();
    }

    void OnEnable()
    {
        // Deactivating the GameObject stops this coroutine, and each re-enable starts a fresh one,
        // so only one ticks while the view is shown.
        StartCoroutine("_CountDown");
    }
    
    void Start()
    {
    }
    
    /// <summary>
    /// Must run before any layout change, because later offsets assume these are the untouched
    /// design-time values.
    /// </summary>
    private void _InitPosition()
    {
        _initActivityDescLocation = goActivityDesc.transform.localPosition;
        _initActivityDescHeight = activityDesc.height;
        
        _initActivityDateLocation = goActivityDate.transform.localPosition;
        _initActivityDateHeight = activityDate.height;
        _initActivityContentDescLocation = goActivityContent.transform.localPosition;
        _initActivityContentDescHeight = activityContentDesc.height;
        _initActivityProgressDescLocation = goActivityProgress.transform.localPosition;
        _initActivityProgressDescHeight = activityProgressDesc.height;
        _initRewardsLocation = goRewards.transform.localPosition;
    }
    
    public void UpdateContent(NewActivityManager.GoingActivity down)
    {
        // Both values are stored before anything else, because _UpdateActivityDate, _UpdateRewards
        // and the countdown read them from these properties.
        currentActivity = down;
        Activity entity = NewActivityManager.instance.GetActivityCfg(down.id);
        currentEntity = entity;

        activityName.text = entity.activityName;
        
        if(string.IsNullOrEmpty(entity.activityDesc))
        {
            goActivityDesc.SetActive(false);
        }
        else
        {
            goActivityDesc.SetActive(true);
            activityDesc.text = entity.activityDesc;
        }

        _UpdateActivityDate();

        if (string.IsNullOrEmpty(entity.conditionDesc))
        {
            goActivityContent.SetActive(false);
        }
        else
        {
            goActivityContent.SetActive(true);
            activityContentDesc.text = entity.conditionDesc;
        }

        if(string.IsNullOrEmpty(entity.progressDesc))
        {
            goActivityProgress.SetActive(false);
        }
        else
        {
            goActivityProgress.SetActive(true);
            // The config text is a format template, and {0} receives the activity's current
            // progress.
            activityProgressDesc.text = string.Format(entity.progressDesc, down.progress);
        }

        _UpdateRewards();

        _UpdatePosition();
    }

    private void _UpdateRewards()
    {
        // Accumulates how far each later reward row must move. Every item row beyond the first in
        // a tier pushes the following tiers down by 80. For example, tiers holding 7 and 3 items
        // give ceil(7/5)-1 = 1, so the second tier drops by 80.
        int offset = 0;
        // One column with one row per reward tier, in config order, so index i matches
        // currentEntity.rewards[i].
        rewards.Reset(currentEntity.rewards.Length, 1, currentEntity.rewards.Length);
        for(int i = 0; i < rewards.items.Count; i++)
        {
            NewActivityReward reward = Pool.GetComponent<NewActivityReward>(rewards.items[i]);
            reward.UpdateContent(currentActivity, currentEntity, i);
            // Only x and y are copied, so z becomes 0.
            rewards.items[i].transform.localPosition = new Vector3() 
                                                      { 
                                                          x = rewards.items[i].transform.localPosition.x, 
                                                          y = rewards.items[i].transform.localPosition.y + offset
                                                       };
            // The 5f matches the five columns that NewActivityReward lays items out in. An empty
            // item list gives ceil(0)-1 = -1 and moves the next tier up 80.
            offset -= (Mathf.CeilToInt(currentEntity.rewards[i].items.Length / 5f) - 1) * 80;
        }
    }

    private void _UpdateActivityDate()
    {
        string strDate = string.Empty;

        // Guards the coroutine, which can tick before UpdateContent has set an activity.
        if (null == currentActivity || null == currentEntity)
        {
            activityDate.text = strDate;
            return;
        }

        if (currentEntity.startTime.Length <= 0 && currentEntity.endTime.Length <= 0)
        {
            goActivityDate.SetActive(false);
            return;
        }

        goActivityDate.SetActive(true);
        // A three-element time uses elements 1 and 2 with the "new_activity_date" text. A
        // four-element time uses elements 0 to 2 with "new_activity_date_from_open". Any other
        // length adds nothing. The start part also appends the separator.
        switch (currentEntity.startTime.Length)
        {
            case 3:
                strDate += OTManager.Get("new_activity_date", currentEntity.startTime[1].ToString(),
                                         currentEntity.startTime[2].ToString()) + OTManager.Get("new_activity_date_separator");
                break;
            case 4:
                strDate += OTManager.Get("new_activity_date_from_open", currentEntity.startTime[0].ToString(),
                                         currentEntity.startTime[1].ToString(),
                                         currentEntity.startTime[2].ToString()) + OTManager.Get("new_activity_date_separator");
                break;
            default:
                break;
        }

        switch (currentEntity.endTime.Length)
        {
            case 3:
                strDate += OTManager.Get("new_activity_date", currentEntity.endTime[1].ToString(),
                                         currentEntity.endTime[2].ToString());
                break;
            case 4:
                strDate += OTManager.Get("new_activity_date_from_open", currentEntity.endTime[0].ToString(),
                                         currentEntity.endTime[1].ToString(),
                                         currentEntity.endTime[2].ToString());
                break;
            default:
                break;
        }

        // The remaining time is the server's leftSeconds minus the time elapsed since
        // receivedSeconds, floored at 0. For example, leftSeconds 3600, received at 1000 and now
        // 1600 gives 3600 - 600 = 3000. At 0 the countdown text is dropped.
        int delta = System.Math.Max(0, currentActivity.leftSeconds - ((int) TimeManager.instance.GetTimeInterval(0) - currentActivity.receivedSeconds));
        if (delta > 0)
        {
            // The four values returned by CalculateCountDown fill the four slots of the countdown
            // template in order.
            int[] countDown = TimeManager.instance.CalculateCountDown(delta);
            strDate += OTManager.Get("new_activity_date_count_down", countDown[0].ToString(),
                                     countDown[1].ToString(),
                                     countDown[2].ToString(),
                                     countDown[3].ToString());
        }
        activityDate.text = strDate;
    }

    IEnumerator _CountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            _UpdateActivityDate();
        }
    }
    
    /// <summary>
    /// The extra gap removed for each hidden date, condition or progress section, on top of that
    /// section's own height.
    /// </summary>
    public int blankHeight
    {
        get
        {
            return _layout.blankHeight;
        }
    }

    /// <summary>
    /// The offset is how far the following sections move down (y - offset). A shown section adds
    /// its growth over its design height. A hidden one subtracts its design height, plus
    /// blankHeight for every section except the description. For example, a description growing
    /// from 40 to 100 gives 60, so the date moves down 60. If the date is then hidden, with height
    /// 30 and blankHeight 20, the offset drops to 10. The description stays put, and hidden
    /// sections are not moved.
    /// </summary>
    private void _UpdatePosition()
    {
        int offset = 0;

        offset += goActivityDesc.activeSelf ? activityDesc.height - _initActivityDescHeight : -_initActivityDescHeight;

        if(goActivityDate.activeSelf)
        {
            goActivityDate.transform.localPosition = new Vector3() { x = _initActivityDateLocation.x, y = _initActivityDateLocation.y - offset, z = _initActivityDateLocation.z };
            offset += activityDate.height - _initActivityDateHeight;
        }
        else
        {
            offset += -_initActivityDateHeight - blankHeight;
        }

        if(goActivityContent.activeSelf)
        {
            goActivityContent.transform.localPosition = new Vector3() { x = _initActivityContentDescLocation.x, y = _initActivityContentDescLocation.y - offset, z = _initActivityContentDescLocation.z };
            offset += activityContentDesc.height - _initActivityContentDescHeight;
        }
        else
        {
            offset += -_initActivityContentDescHeight - blankHeight;
        }

        if(goActivityProgress.activeSelf)
        {
            goActivityProgress.transform.localPosition = new Vector3() { x = _initActivityProgressDescLocation.x, y = _initActivityProgressDescLocation.y - offset, z = _initActivityProgressDescLocation.z };
            offset += activityProgressDesc.height - _initActivityProgressDescHeight;
        }
        else
        {
            offset += -_initActivityProgressDescHeight - blankHeight;
        }

        // Rewards are placed last, after every section above has added its share to the offset.
        goRewards.transform.localPosition = new Vector3() { x = _initRewardsLocation.x, y = _initRewardsLocation.y - offset, z = _initRewardsLocation.z };
    }
}
