/*
 * Shows one expedition chapter's detail: its title, the attempts left, one button per difficulty
 * turn gated by player level, and a cooldown countdown. InitContent stores the chapter and runs
 * UpdateContent, which refreshes the labels and buttons first and then the attempt count and timer
 * from BookManager's per-activity data. Difficulty clicks check that data before sending a
 * notification to open the level panel, and a mask click sends the hide notification. A generation
 * counter makes sure only the latest countdown coroutine keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class GuildExpeditionDetailPanel : Panel
{
    private UILabel _txtLeftNum;
    private UILabel _txtVitCost;
    private UILabel _txtTitle;
    private UILabel _txtNextEntryTime;
    private UILabel _txtTime;

    private List<UIButton> _btnDifficulty;
    private List<UILabel> _txtDifficulty;
    /// <summary>
    /// Cache of localized difficulty labels, filled lazily by turn index the first time each label
    /// is needed.
    /// </summary>
    private string[] difficultyStr = new string[2];
    private string levelLock = string.Empty;

    private BookChapter _bookChapter;
    /// <summary>
    /// Activity data for this chapter's activity type. It stays null until BookManager has an
    /// entry, and difficulty clicks are ignored until then.
    /// </summary>
    private Get_copy_active_dataDown _down;

    private bool _isOpen = false;
    private bool _shouldUpdate = false;
    /// <summary>
    /// Generation counter for _TimeCount. Each refresh increments it, so an older coroutine sees a
    /// different value and leaves its loop.
    /// </summary>
    private int _coroutineIndex = 0;

    protected override void _PreStart()
    {
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _btnDifficulty.ForEach(_ =>
        {
            Pool.GetComponent<UIEventListener>(_).onClick += _OnClickBtnDifficulty;
        });
        Pool.GetComponent<UIEventListener>(Mask).onClick += OnMaskClick;
    }

    private void _InitReference()
    {
        var comps = base.GetComponentsInChildren<UILabel>(true);
        _txtLeftNum = UIUtil.GetComponentByName<UILabel>(comps, "txtLeftNum");
        _txtVitCost = UIUtil.GetComponentByName<UILabel>(comps, "txtVitCost");
        _txtTitle = UIUtil.GetComponentByName<UILabel>(comps, "txtTitle");
        // A button's index in this list is used as the chapter turn index throughout the panel.
        _btnDifficulty = UIUtil.GetChildrenByName<UIButton>(gameObject, "btnDifficulty", 1, 3, true);
        _txtDifficulty = UIUtil.GetChildrenByName<UILabel>(gameObject, "txtDifficulty", 1, 3, true);
        _txtNextEntryTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtNextEntryTime");
        _txtTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtTime");
    }

    protected override void _Dispose()
    {
        _btnDifficulty.ForEach(_ =>
        {
            Pool.GetComponent<UIEventListener>(_).onClick -= _OnClickBtnDifficulty;
        });
        Pool.GetComponent<UIEventListener>(Mask).onClick -= OnMaskClick;
    }

    public void InitContent(BookChapter bookChapter)
    {
        _bookChapter = bookChapter;
        UpdateContent();

    }

    public void UpdateContent()
    {
        _UpdateGuildExpeditionDetailPanel();
        _UpdateGuildExpeditionCdTime();
    }

    private void _OnClickBtnDifficulty(GameObject go)
    {
        if (_down == null)
        {
            return;
        }

        // Maps the clicked button to its turn index. The checks below run in order: attempts used
        // up, then cooldown still running, then player level.
        var index = _btnDifficulty.FindIndex(_ => _.gameObject == go);

        // Example: with maxTimes 3 and times 3, the fight is refused with the out-of-attempts
        // hint.
        if (_down.times >= ((ActivityTurn)_bookChapter.turns[index].turn).maxTimes)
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
        var index_ = _btnDifficulty.FindIndex(item => item.gameObject == go);

        // Entering needs the player level to reach the turn's heroLevelLimit; otherwise the hint
        // shows that limit.
        if (_bookChapter.chapter.turns[index_] != null &&
                    PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[index_]).heroLevelLimit)
        {
            Audio.PlayClickOk();
            Facade.Instance.SendNotification("SHOW_ACTIVITY_LEVEL_PANEL", _bookChapter.turns[index_], "BOOK_GOTO_CHAPTER_FIXED");
        }
        else
        {
            Hint.Show(OTManager.Get("activity_level_enter_limit", ((ActivityTurn)_bookChapter.chapter.turns[index_]).heroLevelLimit.ToString()));
        }
    }

    private void OnMaskClick(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_GUILD_EXPEDITION_DETAIL_PANEL");
    }

    private void _UpdateGuildExpeditionCdTime()
    {
        // Without data for this activity type, the count and timer are left as they are.
        if (!BookManager.instance.activityLevelData.ContainsKey((int)_bookChapter.chapter.activityType))
        {
            return;
        }

        _down = BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType];

        if (_down != null)
        {
            // Remaining attempts come from the first turn's maxTimes; for example, maxTimes 3 and
            // times 1 displays 2.
            _txtLeftNum.text = (((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes - _down.times).ToString();
        }
        else
        {
            _txtLeftNum.text = ((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes.ToString();
        }

        // Incrementing the counter here retires any countdown already running, even when no new
        // one is started.
        _coroutineIndex++;

        // The countdown row is shown only while a cooldown is pending and attempts remain.
        if (BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType].remain_time > 0 && _down.times < _bookChapter.chapter.turns[0].maxTimes)
        {
            _txtNextEntryTime.gameObject.SetActive(true);

            // Unity cannot start a coroutine on an inactive object, so the label and the countdown
            // are set only while the panel and its root are active.
            if (gameObject.activeSelf && transform.root.gameObject.activeSelf)
            {
                _txtTime.text = TimeManager.instance.ChangeTime(_down.remain_time);
                StartCoroutine(_TimeCount(_coroutineIndex));
            }
        }
        else
        {
            _txtNextEntryTime.gameObject.SetActive(false);
            _txtTime.text = string.Empty;
        }
    }

    private void _UpdateGuildExpeditionDetailPanel()
    {
        _txtTitle.text = _bookChapter.chapter.name;

        // _down is overwritten only when an entry exists; otherwise it keeps its earlier value.
        if (BookManager.instance.activityLevelData.ContainsKey((int)_bookChapter.chapter.activityType))
        {
            _down = BookManager.instance.activityLevelData[(int)_bookChapter.chapter.activityType];
        }

        var turn = _bookChapter.chapter.turns[0] as ActivityTurn;
        levelLock = OTManager.Get("activity_level_lock");

        if (_down != null)
        {
            _txtLeftNum.text = (turn.maxTimes - _down.times).ToString();
        }
        else
        {
            _txtLeftNum.text = turn.maxTimes.ToString();
            _txtTime.text = string.Empty;
            _txtNextEntryTime.gameObject.SetActive(false);
        }

        // Only as many buttons are set up as both the turns and the buttons allow. For example, 2
        // turns and 3 buttons gives n = 2, and the third button is hidden below.
        var n = Mathf.Min(_bookChapter.chapter.turns.Count, _btnDifficulty.Count);

        for (var i = 0; i < n; i++)
        {
            // Buttons under the turn's level limit are disabled and tinted gray, and their label
            // switches to the locked text.
            if (_bookChapter.chapter.turns[i] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
            {
                _btnDifficulty[i].isEnabled = true;
                _btnDifficulty[i].defaultColor = Color.white;
                _btnDifficulty[i].tweenTarget.GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                _btnDifficulty[i].isEnabled = false;
                _btnDifficulty[i].defaultColor = Color.gray;
                _btnDifficulty[i].tweenTarget.GetComponent<UISprite>().color = Color.gray;
            }

            if (string.IsNullOrEmpty(difficultyStr[i]))
            {
                difficultyStr[i] = OTManager.Get("activity_difficulty" + i);
            }

            if (PlayerManager.me.playerLevel < ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
            {
                _txtDifficulty[i].text = levelLock;
            }
            else
            {
                _txtDifficulty[i].text = difficultyStr[i];
            }

            if (!_btnDifficulty[i].gameObject.activeSelf)
            {
                _btnDifficulty[i].gameObject.SetActive(true);
            }
        }

        if (_btnDifficulty.Count > n)
        {
            for (var i = n; i < _btnDifficulty.Count; i++)
            {
                _btnDifficulty[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Ticks once per second while its generation still matches, showing remain_time and then
    /// decrementing it. It stops when the row is hidden, and once remain_time drops below zero it
    /// clears the time and hides the row.
    /// </summary>
    private IEnumerator _TimeCount(int index)
    {

        while (_coroutineIndex == index)
        {
            if (!_txtNextEntryTime.gameObject.activeSelf)
            {
                yield break;
            }

            if (_down.remain_time >= 0)
            {
                _txtTime.text = TimeManager.instance.ChangeTime(_down.remain_time);
                yield return new WaitForSeconds(1f);
                _down.remain_time--;
            }
            else
            {
                _txtTime.text = string.Empty;
                _txtNextEntryTime.gameObject.SetActive(false);
                yield break;
            }
        }
    }
}
