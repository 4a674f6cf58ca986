/*
 * Renders one achievement row from a server record (`Update_achievementDown`) combined with the
 * static task entry that `TaskManager` looks up by the record's id, and handles the row's clicks.
 * Assigning `data` drives `_UpdateTask`, which fills in the name, description, icon, reward
 * widgets, progress text and button state. A coroutine started in `OnEnable` re-checks once a
 * second whether a countdown label should show. Clicking a claimable row stores the reward list on
 * the shared `TaskProxy` and sends `GET_TASK`. Clicking a go-to task sends `TASK_GOTO`. Listeners
 * are attached in `Awake` and removed in `OnDestroy`.
 */
using UnityEngine;
using System.Collections;
using System;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;

public class Taskitems : MonoBehaviour ,IAsynPhalanxItem<NetProtocol.Update_achievementDown>
{
    
    /// <summary>
    /// Item id paired with `award_exp` in the reward list that a claim leaves on the proxy.
    /// </summary>
    private const int EXP_ID = 83;

    /// <summary>
    /// Compared against the record's status; the literal 2 used further down in the rendering and
    /// countdown code equals `STATUS_UNREAD`, the claimable state.
    /// </summary>
    public const int STATUS_PROGRESS = 1;
    public const int STATUS_UNREAD = 2;
    public const int STATUS_READ = 3;

    private Layout_Taskitems _mLayout;

    /// <summary>
    /// Original local position of the exp widget, captured once in `Awake`; each render offsets
    /// from it, so repeated renders don't pile up offsets.
    /// </summary>
    private Vector3 pos;

    /// <summary>
    /// Fetched from the same GameObject on first use and cached; every widget property below reads
    /// through it.
    /// </summary>
    private Layout_Taskitems _layout
    {
        get
        {
            if (_mLayout == null) { _mLayout = GetComponent<Layout_Taskitems>(); }
            return _mLayout;
        }
    }

    public UILabel timerLabel
    {
        get
        {
            return _layout.timerLabel;
        }
    }

    public UISprite bg
    {
        get
        {
            return _layout.bg;
        }
    }

    public UILabel achName
    {
        get
        {
            return _layout.achName;
        }
    }

    public UILabel content
    {
        get
        {
            return _layout.content;
        }
    }

    public UILabel surplusSum
    {
        get
        {
            return _layout.surplusSum;
        }
    }

    public UILabel state
    {
        get
        {
            return _layout.state;
        }
    }

    public UISprite get
    {
        get
        {
            return _layout.get;
        }
    }

    public UISprite goods
    {
        get
        {
            return _layout.goods;
        }
    }

    public UISprite bggood
    {
        get
        {
            return _layout.bggood;
        }
    }

    public UISprite ston
    {
        get
        {
            return _layout.ston;
        }
    }

    public GameObject coin
    {
        get
        {
            return _layout.coin;
        }
    }

    public GameObject exp
    {
        get
        {
            return _layout.exp;
        }
    }

    public GameObject diamond
    {
        get
        {
            return _layout.diamond;
        }
    }

    public GameObject list
    {
        get
        {
            return _layout.list;
        }
    }

    public UILabel labelCoinNum
    {
        get
        {
            return _layout.labelCoinNum;
        }
    }

    public UILabel labelDiamondNum
    {
        get
        {
            return _layout.labelDiamondNum;
        }
    }

    public UILabel labelAwardNum
    {
        get
        {
            return _layout.labelAwardNum;
        }
    }

    public UILabel labelExpNum
    {
        get
        {
            return _layout.labelExpNum;
        }
    }

    public UILabel labelReadBtn
    {
        get
        {
            return _layout.labelReadBtn;
        }
    }

    public UILabel btn
    {
        get
        {
            return _layout.btn;
        }
    }
  
    public UIButton btnRead
    {
        get
        {
            return _layout.btnRead;
        }
    }

	public UISprite imgItem{
		get{
			return _layout.imgItem;
		}
	}

    /// <summary>
    /// Looked up from the facade on every access rather than cached.
    /// </summary>
    private TaskProxy _proxyr
    {
        get
        {
            return Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        }
    }
	
    /// <summary>
    /// Record last rendered by `_UpdateTask`; the click handlers and `_isShow` read this field, so
    /// they act on whatever was most recently rendered.
    /// </summary>
    private NetProtocol.Update_achievementDown _achi;

    private Update_achievementDown _data;

    public Update_achievementDown data
    {
        get { return _data; }
        // Assigning a non-null record always re-renders, even if it is the same reference.
        // Assigning null clears `_data` but leaves the widgets and `_achi` as they were.
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                _UpdateTask(_data);
            }
            
        }
    }

    /// <summary>
    /// Coroutines stop when the object is disabled, so the countdown loop is started again on each
    /// enable.
    /// </summary>
    private void OnEnable()
    {
        _StartToCountDown();
    }

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnRead).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick += _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress += _OnPressBg;
        // Must run after the layout is reachable and before any render, because `_UpdateTask`
        // places the exp widget relative to this value.
        pos = exp.transform.localPosition;
    }

    private void _OnUpdateTaskCompelent()
    {
    }

    /// <summary>
    /// Public entry that behaves exactly like a click on the read button.
    /// </summary>
    public void OnClickRead()
    {
        _OnClickRead(gameObject);
    }

    private void _OnClickRead(GameObject go)
    {
        // Claimable rows send a claim; every other status only acts for go-to tasks.
        if (_achi.status == Taskitems.STATUS_UNREAD)
        {
            // An empty proxy name is the gate: while a name is set, further clicks send no claim.
            if (_proxyr.name == string.Empty)
            {
                Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);
                // Example: `award_exp` 20 gives [(83, 20)]; `award_exp` 0 leaves the list empty.
                var awardList = new List<KeyValuePair<int, int>>();

                if (task.award_exp > 0)
                {
                    awardList.Add(new KeyValuePair<int, int>(EXP_ID, task.award_exp));
                }

                _proxyr.name = achName.text;
                _proxyr.awardList = awardList;

                Facade.Instance.SendNotification("GET_TASK", _achi.id);
            }
        }
        else
        {
            Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);
            if (task.unshow_type == (int)TaskManager.TYPE.GO_TO)
            {
                object[] goto_task;

                // `goto_type` must have at least one element. When its first value is 2 or 4,
                // `_isShow` is passed as a third argument so the receiver can query the row's
                // status later.
                if (task.goto_type[0] == 2 || task.goto_type[0] == 4)
                {
                    goto_task = new object[3] { task.goto_type, task.event_params, new BattlePanel.IsShowAgain(_isShow) };
                }
                else
                {
                    goto_task = new object[2] { task.goto_type, task.event_params };
                }
                Facade.Instance.SendNotification("TASK_GOTO", goto_task);
                // Written after the notification is sent, so handlers of `TASK_GOTO` run before
                // `isStart` changes.
                _proxyr.isStart = task.type;
            }
        }
    }

    /// <summary>
    /// Reads `_achi` when it is called, not when it is handed out, so it reflects later renders; it
    /// returns false only while the row is claimable.
    /// </summary>
    private bool _isShow()
    {
        Log.Debug("tasks status============>" + _achi.status);
        return _achi.status != Taskitems.STATUS_UNREAD;
    }


    /// <summary>
    /// Claimable rows claim, rows in progress show a hint, and read rows ignore the click.
    /// </summary>
    private void _OnClickBg(GameObject go)
    {
        if (_achi.status == Taskitems.STATUS_UNREAD)
        {
            _OnClickRead(go);
        }
        else if (_achi.status == Taskitems.STATUS_PROGRESS)
        {
            Hint.Show(OTManager.Get("task_not_finish"));
        }
    }

    private void _OnPressBg(GameObject go, bool state)
    {
        if (state)
        {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Re-activates the button and progress label first, so that hiding done by an earlier render
    /// doesn't carry over to a new record.
    /// </summary>
    private void _UpdateTask(NetProtocol.Update_achievementDown task)
    {
        btnRead.gameObject.SetActive(true);
        surplusSum.gameObject.SetActive(true);

        if (_achi != task)
        {
            _achi = task;
        }
        if (task != null)
        {
            var taskEntity = TaskManager.instance.GetTaskEntity(task.id);
            // If no entry exists for the id, only the two re-activations above take effect and the
            // other widgets keep their previous content.
            if (taskEntity != null)
            {
				imgItem.spriteName = taskEntity.iocn.ToString();
                achName.text = taskEntity.name;
                content.text = taskEntity.desc;
               
                // Horizontal offset for the exp widget. Example: a reward label 40 wide gives 50 +
                // 40 = 90, so exp sits 90 to the right of its original spot.
                float awardX = 50f;
                if (taskEntity.award_sum > 0)
                {   
                    // Value 77 shows the coin widget, value 78 shows the diamond widget, and any
                    // other value shows the generic goods widget with that item's icon.
                    if (taskEntity.award_goods == 77)
                    {
                        diamond.SetActive(false);
                        list.SetActive(false);
                        coin.SetActive(true);
                        labelCoinNum.text = "x" + taskEntity.award_sum;
                        awardX += labelCoinNum.width;
                    }
                    else if (taskEntity.award_goods == 78)
                    {
                        coin.SetActive(false);
                        list.SetActive(false);
                        diamond.SetActive(true);
                        labelDiamondNum.text = "x" + taskEntity.award_sum;
                        awardX += labelDiamondNum.width;
                    }
                    else
                    {
                        coin.SetActive(false);
                        diamond.SetActive(false);
                        list.SetActive(true);
                        labelAwardNum.text = "x" + taskEntity.award_sum;
                        // Items with a non-empty `part` get the chip sprite plus a `ston` sprite
                        // named after the part. Otherwise the plain icon is shown on a BG01
                        // background tinted by quality, and `ston` is hidden.
                        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).part))
                        {
                            UIUtil.SetChipSprite(goods, bggood, ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).icon, ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).quality);
                            ston.gameObject.SetActive(true);
                            ston.spriteName = ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).part;
                        }
                        else
                        {
                            goods.spriteName = ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).icon;
                            goods.type = UISprite.Type.Sliced;
                            bggood.spriteName = "BG01";
                            bggood.color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(taskEntity.award_goods).quality);
                            ston.gameObject.SetActive(false);
                        }

                        awardX += labelAwardNum.width;
                    }
                }
                else
                {
                    // With no item reward, exp sits exactly at its original position.
                    awardX = 0;
                    coin.SetActive(false);
                    diamond.SetActive(false);
                    list.SetActive(false);
                }
                if (taskEntity.award_exp > 0)
                {
                    exp.SetActive(true);
                    labelExpNum.text = "x" + taskEntity.award_exp;
                    exp.transform.localPosition = new Vector3(pos.x + awardX, pos.y, 0);
                }
                else
                {
                    exp.SetActive(false);
                }

                // Both markers are hidden here and then re-enabled only by the branches below.
                state.gameObject.SetActive(false);
                get.gameObject.SetActive(false);

                // This event type never shows numeric progress; status 2 swaps the "not reached"
                // text for the get marker.
                if (taskEntity.event_type == (int)TaskManager.TYPE.DALIU)
                {

                    state.gameObject.SetActive(true);
                    state.text = OTManager.Get("not_reach_time");
                    surplusSum.gameObject.SetActive(false);
                    if (task.status == 2)
                    {
                        get.gameObject.SetActive(true);
                        state.gameObject.SetActive(false);
                    }
                }
                else if (taskEntity.task_id <= 150)
                {
                    surplusSum.text = string.Format("{0}/{1}", PlayerManager.me.playerLevel, taskEntity.event_value[0]);
                }
                else
                {
                    // Other tasks show the server's progress against the first event value.
                    surplusSum.text = string.Format("{0}/{1}", task.progress, taskEntity.event_value[0]);
                }
                
                if (taskEntity.unshow_type == (int)TaskManager.TYPE.GO_TO)
                {
                    if (task.status == 2)
                    {
                        labelReadBtn.text = OTManager.Get("recevice");
                        get.gameObject.SetActive(true);
                    }
                    else
                    {
                        // For this one id, the progress text is replaced by a localized string
                        // while the task is not yet claimable.
                        if (taskEntity.task_id == 3200)
                        {
                            surplusSum.text = string.Format(OTManager.Get("not_buy"));
                        }
                        
                        labelReadBtn.text = OTManager.Get("goto");
                    }
                }
                else
                {
                    if (task.status == 2)
                    {
                        get.gameObject.SetActive(true);
                        labelReadBtn.text = OTManager.Get("recevice");
                    }
                    else
                    {
                        // Tasks that are not go-to tasks and not claimable have no button action,
                        // so the button is hidden.
                        btnRead.gameObject.SetActive(false);
                    }
                }

                // 如果是倒计时
                if (taskEntity.event_type == (int)TaskManager.TYPE.COUNTDOWN && data.status != 2)
                {
                    // Reads `data` rather than `task`; these are the same object when called
                    // through the setter.
                    timerLabel.gameObject.SetActive(true);
                    surplusSum.gameObject.SetActive(false);
                    _UpdateTimer(data.progress, taskEntity.event_value[0]);
                }
                else
                {
                    timerLabel.gameObject.SetActive(false);
                    // Hides progress for countdown and DALIU tasks even after completion, so a
                    // finished countdown task shows neither timer nor progress.
                    surplusSum.gameObject.SetActive(!((taskEntity.event_type == (int)TaskManager.TYPE.COUNTDOWN) || ((int)TaskManager.TYPE.DALIU) == taskEntity.event_type));
                }
            }
        }
    }

    private void _StartToCountDown()
    {
        // Started by name; the loop runs until the object is disabled or destroyed.
        StartCoroutine("_CountDown");
    }

    /// <summary>
    /// Waits first, then repeats the render's countdown condition every second, so the timer label
    /// appears or hides as the status or the assigned record changes.
    /// </summary>
    private IEnumerator _CountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            var _taskEntity = data != null ? TaskManager.instance.GetTaskEntity(data.id) : null;
            
            if (data != null && _taskEntity != null && _taskEntity.event_type == (int)TaskManager.TYPE.COUNTDOWN && data.status != 2)
            {
                timerLabel.gameObject.SetActive(true);
                _UpdateTimer(data.progress, _taskEntity.event_value[0]);
            }
            else
            {
                timerLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Treats the record's progress as a start time and `need` as the total duration. Example:
    /// `need` 3600 with 600 elapsed passes 3000 to `CalculateCountDown`. Elapsed time beyond `need`
    /// clamps to 0. Elements 1 to 3 of the result fill the text's three placeholders.
    /// </summary>
    private void _UpdateTimer(int timeStamp, int need)
    {
        var now = (int)TimeManager.instance.GetTimeInterval(0);
        var countdown = TimeManager.instance.CalculateCountDown(Math.Max(0, need - (now - timeStamp)));

        timerLabel.text = OTManager.Get("task_counting_down", countdown[1].ToString(), countdown[2].ToString(), countdown[3].ToString());
    }

    /// <summary>
    /// Detaches the same handlers `Awake` attached, so the pooled listener components don't keep
    /// calling into a destroyed row.
    /// </summary>
    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick -= _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress -= _OnPressBg;
        Pool.GetComponent<UIEventListener>(btnRead).onClick -= _OnClickRead;
        EventManager.RemoveListener<Action>(TaskManager.instance, "GET_TASK", _OnUpdateTaskCompelent);
        _data = null;
    }


}
