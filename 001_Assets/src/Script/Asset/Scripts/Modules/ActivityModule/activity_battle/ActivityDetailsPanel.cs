/*
 * A details panel for one activity chapter. It shows difficulty buttons, the entries left and a
 * cooldown countdown. InitContent stores the chapter, and UpdateContent fills the labels and
 * buttons before the cooldown. The server data (Get_copy_active_dataDown) is read from
 * BookManager.activityLevelData by activity type and cached in _down. Level clicks do nothing
 * until that data is present. A generation counter, _coroutineIndex, makes each refresh end the
 * countdown started by the one before.
 */
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ActivityDetailsPanel : Panel
{
    private Layout_ActivityDetailsPanel _mLayout;
    private Layout_ActivityDetailsPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityDetailsPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel txtTile
    {
        get
        {
            return _layout.txtTile;
        }
    }

    public GameObject goTimeParent
    {
        get
        {
            return _layout.goTimeParent;
        }
    }

    public UILabel txtTime
    {
        get
        {
            return _layout.txtTime;
        }
    }
    public UILabel txtEnterCount
    {
        get
        {
            return _layout.txtEnterCount;
        }
    }

    public List<UIButton> btnLevel
    {
        get
        {
            return _layout.btnLevel;
        }
    }

    public List<UILabel> txtDifficulty
    {
        get
        {
            return _layout.txtDifficulty;
        }
    }
    private int _index;
    private BookChapter _bookChapter;
    /// <summary>
    /// The countdown coroutine lowers remain_time on this object once a second, and the click
    /// checks read that same field.
    /// </summary>
    private Get_copy_active_dataDown _down;

    /// <summary>
    /// Four difficulty labels are loaded from OTManager keys activity_difficulty0 to
    /// activity_difficulty3, the first time the panel updates.
    /// </summary>
    private string[] difficultyStr = new string[4];
    /// <summary>
    /// A generation counter: each cooldown refresh bumps it, and a running _TimeCount stops as soon
    /// as its captured value no longer matches.
    /// </summary>
    private int _coroutineIndex;
    private string levelLock = string.Empty;

    protected override void _Init()
    {
        levelLock = OTManager.Get("activity_level_lock");
        btnLevel.ForEach((item) => Pool.GetComponent<UIEventListener>(item).onClick += _OnLevelClick);
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        btnLevel.ForEach((item) => Pool.GetComponent<UIEventListener>(item).onClick -= _OnLevelClick);
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        _bookChapter = null;
    }
    public void InitContent(BookChapter bookChapter)
    {
        _bookChapter = bookChapter;
        UpdateContent();
    }

    public void UpdateContent()
    {
        _UpdateActivityDetailsPanel();
        _UpdateActivityCdTime();
    }

    private void _OnMaskClick(GameObject go)
    {
        Facade.Instance.SendNotification(NotificationName.HIDE_ACTIVITY_DETAILS_PANEL);
    }

    /// <summary>
    /// Checks run in this order: entries used up, then cooldown, then player level. For example,
    /// with maxTimes 3 and times 3, the player gets the activity_fight_time_end hint and no click
    /// sound.
    /// </summary>
    private void _OnLevelClick(GameObject go)
    {
        if (_down == null)
        {
            return;
        }
        int index = btnLevel.FindIndex((item) => item.gameObject == go);
        // The entry limit here comes from the clicked turn, while the count label uses turns[0].
        ActivityTurn activityTurn = (ActivityTurn)_bookChapter.turns[btnLevel.FindIndex((item) => item == go.GetComponent<UIButton>())].turn;
        if (_down.times >= activityTurn.maxTimes)
        {
            Hint.Show(OTManager.Get("activity_fight_time_end"));
            return;
        }
        if (_down.remain_time > 0)
        {
            Hint.Show(OTManager.Get("activity_fight_time_cd"));
            return;
        }
        Audio.PlayClickOk();
        // Gray buttons are never disabled in _UpdateActivityDetailsPanel, so locked levels still
        // land here and get the level-limit hint.
        if (_bookChapter.chapter.turns[index] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[index]).heroLevelLimit)
        {
            Audio.PlayClickOk();
            Facade.Instance.SendNotification(NotificationName.SHOW_ACTIVITY_LEVEL_PANEL, _bookChapter.turns[index], "BOOK_GOTO_CHAPTER_FIXED");
        }
        else
        {
            Hint.Show(OTManager.Get("activity_level_enter_limit",
                ((ActivityTurn)_bookChapter.chapter.turns[index]).heroLevelLimit.ToString()));
        }
    }

    /// <summary>
    /// If there is no server data for this activity type, the method returns at once and leaves the
    /// labels as _UpdateActivityDetailsPanel set them. Otherwise it shows maxTimes - times; for
    /// example, 5 - 2 shows 3.
    /// </summary>
    private void _UpdateActivityCdTime() 
    {
        if (!BookManager.instance.activityLevelData.ContainsKey((int)_bookChapter.chapter.activityType))
        {
            return;
        }
        _down = BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType];
        if (_down!=null)
        {
            txtEnterCount.text = OTManager.Get("activity_left_time_count", (((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes - _down.times).ToString());
        }
        else
        {
            txtEnterCount.text = OTManager.Get("activity_left_time_count", ((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes.ToString());
        }
        // Raising the generation here makes any countdown already running exit at its next loop
        // check.
        _coroutineIndex++;
        // The timer is shown only while a cooldown remains and entries are still left.
        if (BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType].remain_time > 0 && _down.times < _bookChapter.chapter.turns[0].maxTimes)
        {
            goTimeParent.SetActive(true);
            // StartCoroutine cannot run on an inactive object, so the countdown starts only when
            // both this panel and its root are active.
            if (gameObject.activeSelf && transform.root.gameObject.activeSelf)
            {
                txtTime.text = TimeManager.instance.ChangeTime(_down.remain_time);
                StartCoroutine(_TimeCount(_coroutineIndex));
            }
        }
        else
        {
            goTimeParent.SetActive(false);
            txtTime.text = string.Empty;
        }
    }

    /// <summary>
    /// Labels and buttons are matched to turns by index, so the chapter needs at least as many
    /// turns as there are difficulty labels and level buttons.
    /// </summary>
    private void _UpdateActivityDetailsPanel()
    {
        txtTile.text = _bookChapter.chapter.name;
        if (BookManager.instance.activityLevelData.ContainsKey((int)_bookChapter.chapter.activityType))
        {
            _down = BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType];
        }
        ActivityTurn activityTurn = _bookChapter.chapter.turns[0] as ActivityTurn;
        levelLock = OTManager.Get("activity_level_lock");
        // The first entry being empty marks the labels as not yet loaded, so OTManager is read
        // only once per panel.
        if (string.IsNullOrEmpty(difficultyStr[0]))
        {
            for (int i = 0; i < difficultyStr.Length; i++)
            {
                difficultyStr[i] = OTManager.Get("activity_difficulty" + i);
            }
        }

        for (int i = 0; i < txtDifficulty.Count; i++)
        {
            // Below a turn's heroLevelLimit the label shows the lock text instead of the
            // difficulty.
            if (PlayerManager.me.playerLevel < ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
            {
                txtDifficulty[i].text = levelLock;
            }
            else
            {
                txtDifficulty[i].text = difficultyStr[i];
            }
        }
      
        // With no server data yet, the full maxTimes is shown and the timer is hidden.
        if (_down != null)
        {
            txtEnterCount.text = OTManager.Get("activity_left_time_count", (activityTurn.maxTimes - _down.times).ToString());
        }
        else
        {
            txtEnterCount.text = OTManager.Get("activity_left_time_count", activityTurn.maxTimes.ToString());
            txtTime.text = string.Empty;
            goTimeParent.SetActive(false);
        }
        for (int i = 0; i < btnLevel.Count; i++)
        {
            if (_bookChapter.chapter.turns[i] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
            {
                // isEnabled is only ever set to true, and locked buttons are just tinted gray.
                btnLevel[i].isEnabled = true;
                btnLevel[i].defaultColor = Color.white;
                btnLevel[i].tweenTarget.GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                btnLevel[i].defaultColor = Color.gray;
                btnLevel[i].tweenTarget.GetComponent<UISprite>().color = Color.gray;
            }
        }
    }

    /// <summary>
    /// Each second the loop shows remain_time, waits, then lowers it by one. It stops when the
    /// generation changes, the time label is hidden, or the time goes negative, which hides the
    /// timer. For example, remain_time 2 shows 2, 1 and 0, then hides.
    /// </summary>
    private IEnumerator _TimeCount(int index)
    {
        while (_coroutineIndex == index)
        {
            if (!txtTime.gameObject.activeSelf)
            {
                break;
            }
            if (_down.remain_time >= 0)
            {
                txtTime.text = TimeManager.instance.ChangeTime(_down.remain_time);
                yield return new WaitForSeconds(1f);
                _down.remain_time--;
            }
            else
            {
                goTimeParent.SetActive(false);
                break;
            }
        }
    }
}
