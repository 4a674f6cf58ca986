/*
 * Drives a chapter map of turn buttons. On Awake it hides the two guide markers and hooks every
 * button's click, and OnDestroy unhooks them. UpdateBattleChapterPanel must run before any click,
 * because it stores the owning BattlePanel and the chapter that the click handler indexes into.
 * For each turn it picks a large or small layout from canRepeate and unlocks the turn only when
 * the previous one has stars. It then places the parent's single arrow or finger marker. A click
 * passes the turn's Turn_data to the parent and sends a notification to show the level panel.
 */
using System.Collections.Generic;
using Basic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Config;
using System;
using NetProtocol;
using Game;
using System.Linq;

public class BattleChapterPanel : MonoBehaviour
{
    /// <summary>
    /// OLD means "keep whatever mode was stored last": UpdateBattleChapterPanel only overwrites
    /// _arrowType and _turnId when it is given ARROW or FINGER.
    /// </summary>
    public enum ArrowType{
        OLD,
        ARROW,
        FINGER,
    }

    private Layout_BattleChapterPanel _mLayout = null;
    private BookChapter _bookChapter = null;
    private ArrowType _arrowType = ArrowType.OLD;

    private int _turnId = 0;

    private BattlePanel _parent = null;

    /// <summary>
    /// Looked up lazily, so the wrapper properties below work even when they are read before any
    /// other setup.
    /// </summary>
    private Layout_BattleChapterPanel _layout{
        get{
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_BattleChapterPanel>();
            return _mLayout;
        }
    }

    public List<UIButton> btnTurn
    {
        get { return _layout.btnTurn; }
    }

    public int bigHeight
    {
        get { return _layout.bigHeight; }
    }

    public int bigWidth
    {
        get { return _layout.bigWidth; }
    }

    public int smallHeight
    {
        get { return _layout.smallHeight; }
    }

    public int smallWidth
    {
        get { return _layout.smallWidth; }
    }

    public string smallTurnPassedSprite
    {
        get { return _layout.smallTurnPassedSprite; }
    }

    public string smallTurnUnpassedSprite
    {
        get { return _layout.smallTurnUnpassedSprite; }
    }

    public string smallTurnNowSprite
    {
        get { return _layout.smallTurnNowSprite; }
    }

    public GameObject goArrow
    {
        get { return _layout.goArrow; }
    }

    public GameObject goFinger
    {
        get { return _layout.goFinger; }
    }

    private void Awake()
    {
        _Init();
    }

    /// <summary>
    /// Each handler added here is removed in _Dispose; keep the two lists in step, or destroyed
    /// panels stay subscribed to the listeners.
    /// </summary>
    protected void _Init()
    {
        goArrow.SetActive(false);
        goFinger.SetActive(false);

        btnTurn.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item).onClick += _OnTurnClick;
        });
    }

    private void OnDestroy()
    {
        _Dispose();
    }

    protected void _Dispose()
    {
        _parent = null;
        
        btnTurn.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item).onClick -= _OnTurnClick;
        });
    }

    /// <summary>
    /// OnTurnClick to OnTurnClick4 each feed a fixed button index (0 to 4) into the same handler as
    /// a real click. The index must exist both in btnTurn and in the current chapter's turns.
    /// </summary>
    public void OnTurnClick()
    {
        _OnTurnClick(btnTurn[0].gameObject); 
    }

    public void OnTurnClick1()
    {
        _OnTurnClick(btnTurn[1].gameObject); 
    }

    public void OnTurnClick2()
    {
        _OnTurnClick(btnTurn[2].gameObject); 
    }

    public void OnTurnClick3()
    {
        _OnTurnClick(btnTurn[3].gameObject); 
    }

    public void OnTurnClick4()
    {
        _OnTurnClick(btnTurn[4].gameObject); 
    }

    private void _OnTurnClick(GameObject go)
    {
        // FindIndex gives -1 when go is not one of btnTurn, and the lookups below need a valid
        // index into _bookChapter.turns. The notification is still sent when no parent is set.
        int index = btnTurn.FindIndex(item => {
            return item.gameObject == go;
        });

        Turn_data turn = BookManager.instance.GetTurnData(_bookChapter.turns[index]);
        if (_parent != null)
        {
            _parent.OnEnter(turn);
        }
        
        Facade.Instance.SendNotification("SHOW_BATTLE_LEVEL_PANEL",_bookChapter.turns[index]);
 
    }

    /// <summary>
    /// Adds the scale effect only once, so repeated refreshes do not stack components.
    /// </summary>
    private void AddButtonScall(GameObject go)
    {
        if (go.GetComponent<UIButtonScale>() == null)
        {
            go.AddComponent<UIButtonScale>();
        }
    }

    public void UpdateBattleChapterPanel(global::BattleChapterItem.Data data)
    {
        UpdateBattleChapterPanel(data.parent, data.chapter, data.arrowType, data.turnId);
    }

    /// <summary>
    /// The loop runs over the chapter's turns, so btnTurn must have at least that many entries; any
    /// buttons past the turn count are left as they were.
    /// </summary>
    public void UpdateBattleChapterPanel(BattlePanel battlePanel, BookChapter bookchapter, ArrowType arrowType, int turnId = 0)
    {
        _parent = battlePanel;
        _bookChapter = bookchapter;
        if (arrowType != ArrowType.OLD)
        {
            _arrowType = arrowType;
            _turnId = turnId;
        }

        for (int i = 0; i < bookchapter.turns.Count; ++i)
        {
            UIUtil.SetButtonColor(btnTurn[i], Color.white);

            if (bookchapter.turns[i].turn.canRepeate)
            {
                // Repeatable (large) turns use the full big size as their hit area.
                btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(bigWidth, bigHeight);

                if (_CanEnterTurn(i) == false)
                {
                    UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                    btnTurn[i].isEnabled = false;
                }
                else
                {
                    btnTurn[i].isEnabled = true;
                    AddButtonScall(btnTurn[i].gameObject);
                    UIUtil.SetButtonColor(btnTurn[i], Color.white);
                }

                Turn_data turnData = BookManager.instance.GetTurnData(bookchapter.turns[i]);
                // Math.Max keeps the index valid for i = 0. That read is then ignored, because
                // every check on the previous turn also requires i > 0.
                Turn_data preTurnData = BookManager.instance.GetTurnData(bookchapter.turns[Math.Max(0, i - 1)]);

                int stars = turnData == null ? 0 : turnData.star;
                bool isHasArrow;

                // Example: if turn 1 has 2 stars and turn 2 has 0, turn 2 gets the arrow flag; if
                // turn 2 already has a star, it does not.
                if (turnData != null && turnData.star > 0)
                    isHasArrow = false;
                else if (i > 0 && (preTurnData == null || preTurnData.star <= 0))
                    isHasArrow = false;
                else    //当前以及之前均可进入
                {
                    isHasArrow = true;
                    if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
                    {
                        // The marker is one shared object on the parent, so every qualifying turn
                        // moves it and the last one in the loop decides its final place.
                        _SetArrow(btnTurn[i].transform, bigHeight);
                    }
                }
                _UpdateTurnContent(btnTurn[i], bookchapter.turns[i].turn.icon, bigWidth, bigHeight, isHasArrow, stars);
                // The finger only goes to the turn whose id matches the requested turnId, or the
                // stored _turnId when the mode is OLD.
                if (arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id
                    || (arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
                {
                    _SetArrow(btnTurn[i].transform, bigHeight);
                }
            }
            else
            {
                // Small turns get an enlarged hit area, for example smallWidth 40 and smallHeight
                // 20 give a 60 x 50 collider.
                btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(smallWidth * 1.5f, smallHeight * 2.5f);

                if (bookchapter.type == DotaType.Elite)
                {
                    btnTurn[i].isEnabled = false;
                    UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                    // An empty sprite name makes _UpdateTurnContent hide the button entirely.
                    _UpdateTurnContent(btnTurn[i], string.Empty, smallWidth, smallHeight); //英雄副本里隐藏掉小副本
                }
                else
                {
                    Turn_data turnData = BookManager.instance.GetTurnData(bookchapter.turns[i]);
                    if (turnData != null && turnData.star > 0)//通关过了显示为通关
                    {
                        btnTurn[i].isEnabled = false;
                        UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                        _UpdateTurnContent(btnTurn[i], smallTurnPassedSprite, smallWidth, smallHeight);
                    }
                    else
                    {
                        Turn_data preTurnData = BookManager.instance.GetTurnData(bookchapter.turns[Math.Max(0, i - 1)]);
                        if (i <= 0 || (preTurnData != null && preTurnData.star > 0))//之前未打过但是正在开放
                        {
                            btnTurn[i].isEnabled = true;
                            AddButtonScall(btnTurn[i].gameObject);
                            UIUtil.SetButtonColor(btnTurn[i], Color.white);
                            _UpdateTurnContent(btnTurn[i], smallTurnNowSprite, smallWidth, smallHeight, true);
                            if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
                            {
                                _SetArrow(btnTurn[i].transform, smallHeight);
                            }
                        }
                        else //完全未开始
                        {
                            // Locked small turns are disabled but stay white, unlike passed turns,
                            // which are grayed.
                            btnTurn[i].isEnabled = false;
                            _UpdateTurnContent(btnTurn[i], smallTurnUnpassedSprite, smallWidth, smallHeight);
                            UIUtil.SetButtonColor(btnTurn[i], Color.white);
                        }
                    }
                }
                if (arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id
                    || (arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
                {
                    _SetArrow(btnTurn[i].transform, smallHeight);
                }
            }
        }
    }

    /// <summary>
    /// Needs _parent to be set. It reads the stored _arrowType rather than the argument, which
    /// UpdateBattleChapterPanel has already copied in unless it was OLD.
    /// </summary>
    private void _SetArrow(Transform tr, float size)
    {
        _parent.ifShowArrow = true;
        bool ifArrow;
        if (_arrowType == ArrowType.ARROW || (_arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
        {
            _parent.goArrow.SetActive(true);
            _parent.goFinger.SetActive(false);
            ifArrow = true;
        }
        else
        {
            _parent.goFinger.SetActive(true);
            _parent.goArrow.SetActive(false);
            ifArrow = false;
        }

        if (ifArrow)
        {
            // The size passed in tells small from large turns, so a bigHeight equal to smallHeight
            // would place large turns as small ones. Example: a small turn at (200, 100) with
            // height 40 puts the arrow at (188, 80).
            if (smallHeight == size)
            {
                _parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x * 0.94f, tr.localPosition.y - size / 2, tr.localPosition.z);
            }
            else
            {
                _parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x * 0.935f, tr.localPosition.y, tr.localPosition.z);
            }
        }
        else
        {
            // The finger is always lowered by half the given height; its x scale matches the
            // large-turn arrow.
            _parent.goFinger.transform.localPosition = new Vector3(tr.localPosition.x * 0.935f, tr.localPosition.y - size / 2, tr.localPosition.z);
        }
    }

    private bool _CanEnterTurn(int i)
    {
        if (i <= 0) return true;
        // Reads _bookChapter, so it relies on UpdateBattleChapterPanel having stored the chapter
        // first.
        Turn_data preTurn = BookManager.instance.GetTurnData(_bookChapter.turns[i - 1]);
        return preTurn != null && preTurn.star > 0;
    }

    private void _UpdateTurnContent(UIButton btn,string spriteName,int width,int height,bool isArrow = false,int stars = 0)
    {
        // An empty name hides the button and skips the ChapterTurn update.
        if (spriteName == string.Empty)
        {
            btn.gameObject.SetActive(false);
        }
        else
        {
            btn.gameObject.SetActive(true);
            // All four state sprites are the same, so the state look comes only from the colors
            // set with SetButtonColor.
            btn.normalSprite = spriteName;
            btn.hoverSprite = spriteName;
            btn.pressedSprite = spriteName;
            btn.disabledSprite = spriteName;
            Pool.GetComponent<ChapterTurn>(btn.gameObject).UpdateContent(width, height, isArrow, stars);

        }
    }
}
