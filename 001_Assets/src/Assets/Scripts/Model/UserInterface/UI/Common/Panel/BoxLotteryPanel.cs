/*
 * Runs the lottery for the box whose id BackPackProxy reports, showing twenty-two prize slots in a
 * ring, the box icon and count, a hero preview and a paged strip of won awards. The use button
 * sends use_goods. StartSpine then moves a highlight round the ring, fast for three laps and then
 * slowing until it stops on the proxy's lotteryBoxIndex. The landed prize is cloned onto a
 * separate UIPanel and flown, fading, to its award slot, after which touch returns and the panel
 * refreshes. The highlighted index persists across spins, while the awards list lives in the proxy
 * and is cleared on dispose.
 */
using UnityEngine;
using System.Collections;
using Hellfire;
using System.Collections.Generic;
using System;
using System.Linq;

public class BoxLotteryPanel : Panel
{
    private Layout_BoxLotteryPanel _mLayout;

    private UILabel _txtBoxCount;
    private UISprite _imgBoxIcon, _imgBoxGrade;
    private UIButton _btnClose, _btnUse;
    private UITexture _imgHero;
    private UIButton _btnRight, _btnLeft;

    private List<GameObject> _awardList = new List<GameObject>();
    private Phalanx awardPhalanx;

    private HeroAnimationWatcher _heroWather;
    /// <summary>
    /// Ring slot objects. A slot's index is also its index in the box's configured item list and
    /// the value that lotteryBoxIndex is compared with.
    /// </summary>
    private List<GameObject> _items = new List<GameObject>();
    private GameObject goTemplate;

    /// <summary>
    /// Entity of the current box, refreshed by UpdateBoxLotteryPanel; its id is what the use button
    /// sends.
    /// </summary>
    private GoodsEntity _good;
    /// <summary>
    /// Ring size; the box's configured item list needs at least this many entries for the slots to
    /// be filled.
    /// </summary>
    private const int MAX_LOTTERY_BOX_COUNT = 22;
    private const int MAX_COLUMN_COUNT = 8;
    private const int MAX_ROW_COUNT = 3;
    private const int MAX_AWARDS_COUNT = 8; //number of box lottery  award items

    private float _interval;
    private int _step;
    /// <summary>
    /// Highlighted slot. StartSpine does not reset it, so each spin starts where the last one
    /// stopped.
    /// </summary>
    private int _currentIndex;
    private int _currentPage;
    private UIPanel _uiPanel;

    /// <summary>
    /// A value of -1 means the length of the slowdown phase has not yet been computed for this
    /// spin.
    /// </summary>
    private int _remainedStep = -1;
    private float _moveTime = 1f;

    private Layout_BoxLotteryPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BoxLotteryPanel>();
            }
            return _mLayout;
        }
    }

    private int _spacing { get { return _layout.spacing;} }
    private int _padding { get { return _layout.padding; } }
    private float _scale { get { return _layout.scale; } }

    private BackPackProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;
        }
    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    /// <summary>
    /// Order matters here. References and the hidden template come first, the slots must exist
    /// before UpdateBoxLotteryPanel indexes them, and the award strip is filled only after
    /// _InitReference has reset awardPhalanx.
    /// </summary>
    protected override void _Init()
    {
        _currentIndex = 0;
        _currentPage = 0;

        _InitReference();
        _InitListener();

        // The hero preview takes the subtypes of the first two HERO entries in the box's item
        // list; with fewer than two, it only logs an error.
        List<ItemGoods> heroList = TPLManager.instance.GetBoxLotteryItems(_proxy.GetCurrentBoxId()).FindAll(item => item.goodsEntity.type == (int)ItemGoods.GoodsType.HERO);
        if (heroList.Count < 2)
        {
            Log.Error("配置的英雄不足两个");
        }
        else
        {
            //至少有2个英雄,默认显示第一个
            _heroWather.UpdateContent(heroList[0].goodsEntity.subtype, heroList[1].goodsEntity.subtype);
        }

        _CreateBoxItems();
        UpdateBoxLotteryPanel();
        _UpdateBoxLotteryAwards();

        _CreatePanel();
    }

    /// <summary>
    /// The flying prize is parented to this UIPanel rather than to the lottery panel. Its depth is
    /// one above what AdjustPanelDepth returns, plus 5 more when this panel is not in allPanels.
    /// </summary>
    private void _CreatePanel()
    {
        _uiPanel = new GameObject("AwardPanel").AddComponent<UIPanel>();
        _uiPanel.transform.parent = Scene.Instance.uiLayer2D;
        _uiPanel.transform.localPosition = Vector3.zero;
        _uiPanel.transform.localScale = Vector3.one;
        _uiPanel.depth = AdjustPanelDepth() + 1;
        if (!allPanels.Contains(this))
        {
            _uiPanel.depth += 5;
        }
    }

    /// <summary>
    /// Children are found by name, inactive ones included. conItem becomes the hidden template that
    /// the ring slots and the flying prize are cloned from.
    /// </summary>
    private void _InitReference()
    {
        var labels = GetComponentsInChildren<UILabel>(true);
        _txtBoxCount = labels.GetComponentByName<UILabel>("txtBoxCount");


        var images = GetComponentsInChildren<UISprite>(true);
        _imgBoxIcon = images.GetComponentByName<UISprite>("imgBoxIcon");
        _imgBoxGrade = images.GetComponentByName<UISprite>("imgBoxGrade");

        var btns = GetComponentsInChildren<UIButton>(true);
        _btnClose = btns.GetComponentByName<UIButton>("btnClose");
        _btnUse = btns.GetComponentByName<UIButton>("btnUse");
        _btnRight = btns.GetComponentByName<UIButton>("btnRight");
        _btnLeft = btns.GetComponentByName<UIButton>("btnLeft");

        var uiTexture = GetComponentsInChildren<UITexture>(true);
        _imgHero = uiTexture.GetComponentByName<UITexture>("imgHero");
        _heroWather = Pool.GetComponent<HeroAnimationWatcher>(_imgHero);
        _heroWather.InitContent();

        goTemplate = UIUtil.GetChildByName<Transform>(gameObject, "conItem", true).gameObject;
        goTemplate.SetActive(false);

        Phalanx[] phlanxs = GetComponentsInChildren<Phalanx>(true);
        awardPhalanx = phlanxs.GetComponentByName<Phalanx>("awardPhalanx");
        awardPhalanx.Reset(1, MAX_AWARDS_COUNT, MAX_AWARDS_COUNT);
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnUse).onClick += _OnClickBtnUse;

        Pool.GetComponent<UIEventListener>(_btnRight).onClick += _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick += _OnClickBtnLeft;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_BOX_LOTTERY_PANEL");
    }

    /// <summary>
    /// Sends the request only when the inventory holds at least one of the current box.
    /// </summary>
    private void _OnClickBtnUse(GameObject go)
    {
        if(ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId()) != null && ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId()).num > 0)
        {
            Facade.Instance.SendNotification("use_goods", new int[] { 0,_good.id,1 });//格式[背包类型，goodId，物品数量]
        }
        else
        {
            Log.Error("物品长度小于0");
        }
    }

    /// <summary>
    /// Touch stays disabled for the whole spin and is re-enabled only by the callback at the end of
    /// the prize's flight.
    /// </summary>
    public void StartSpine()
    {
        UICamera.disableTouch = true;
        _interval = 0.3f;
        _step = 0;
        _remainedStep = -1;
        StartCoroutine("_Spine");
    }

    private IEnumerator _Spine()
    {
        while (true)
        {
            yield return new WaitForSeconds(_interval);
            // The first 66 moves make three laps. The wait shrinks by 0.05 s per move while the
            // result stays above float.Epsilon, and because 66 is a whole number of laps, the
            // index ends where it began.
            if (_step < 3 * MAX_LOTTERY_BOX_COUNT)
            {
                if (_interval - 0.05f > float.Epsilon)
                {
                    _interval -= 0.05f;
                }
                _currentIndex = (_currentIndex + 1) % MAX_LOTTERY_BOX_COUNT;
                UpdateBoxLotteryItemState(_currentIndex);
            }
            else
            {
                if (_remainedStep == -1)
                {
                    // Moves left to land on the target after at least one more lap. From index 0
                    // to target 5 this is 5-0+22 = 27 moves, and from 5 to 5 it is 22.
                    _remainedStep = _proxy.lotteryBoxIndex - _currentIndex + MAX_LOTTERY_BOX_COUNT;
                }
                if(_remainedStep != 0)
                {
                    // Eases the wait back toward 0.3 s. With 27 moves left and a 0.05 s wait, it
                    // becomes 0.05+0.25/27, and the last move, with 1 left, sets it to exactly
                    // 0.3.
                    _interval += (0.3f - _interval) / _remainedStep;
                    _remainedStep--;
                }
                _currentIndex = (_currentIndex + 1) % MAX_LOTTERY_BOX_COUNT;
                UpdateBoxLotteryItemState(_currentIndex);
                // After R moves the index is start+R, which modulo 22 equals the target, at the
                // same moment the remaining count reaches zero.
                if (_currentIndex == _proxy.lotteryBoxIndex && _remainedStep == 0)
                {
                    _CreateBoxLotteryItem();
                    break;
                }
            }

            _step += 1;
        }
    }

    /// <summary>
    /// Clones the landed prize at its ring slot's world position and flies it to the slot of the
    /// newest award. (Count-1)%8 maps award 9 to slot 0, so the proxy must already hold at least
    /// one award.
    /// </summary>
    private void _CreateBoxLotteryItem()
    {
        var go = NGUITools.AddChild(_uiPanel.gameObject, goTemplate);
        go.transform.position = _items[_currentIndex].transform.position;
        Pool.GetComponent<BoxLotteryItems>(go).UpdateBoxLotteryItems(TPLManager.instance.GetBoxLotteryItems(_proxy.GetCurrentBoxId())[_currentIndex], 1f, false);
        go.SetActive(true);
        MoveTo(go, awardPhalanx.items[(_proxy.awards.Count - 1) % MAX_AWARDS_COUNT].transform.position, true, () =>
        {
            UICamera.disableTouch = false;
            UpdateBoxLotteryPanel();
            _UpdateBoxLotteryAwards();
        }, true);
    }

    public void MoveTo(GameObject go , Vector3 to , bool fadeOut , Action callback , bool isWorldPosMove = false)
    {
        StartCoroutine(_Move(go, to, fadeOut, callback, isWorldPosMove));
    }

    /// <summary>
    /// Interpolates the position toward 'to' over _moveTime, one step per frame. The last frame's
    /// fraction can pass 1, which Lerp clamps, so the object ends exactly at 'to'.
    /// </summary>
    private IEnumerator _Move(GameObject go ,Vector3 to , bool fadeOut , Action callBack , bool isWorldPosMove)
    {
        var from = Vector3.zero;

        if (isWorldPosMove)
        {
            from = go.transform.position;
        }
        else
        {
            from = go.transform.localPosition;
        }
        var time = 0f;
        while(time < _moveTime)
        {
            yield return null;
            time += Time.deltaTime;
            if (isWorldPosMove)
            {
                go.transform.position = Vector3.Lerp(from, to, time / _moveTime);
            }
            else
            {
                go.transform.localPosition = Vector3.Lerp(from, to, time / _moveTime);
            }

            if (fadeOut)
            {
                var alpha = Mathf.Lerp(1f, 0f, time / _moveTime);
                var widgets = go.GetComponentsInChildren<UIWidget>();
                foreach (var w in widgets)
                {
                    w.alpha = alpha;
                }
            }
        }

        // A faded object is recycled before the callback runs, so the callback must not use it.
        if (fadeOut)
        {
            Pool.Recycle(go);
        }

        if(callBack != null)
        {
            callBack();
        }
    }
    
    /// <summary>
    /// Stops any running spin or flight, detaches the four handlers added in _InitListener,
    /// recycles the award panel and clears the proxy's awards.
    /// </summary>
    protected override void _Dispose()
    {
        StopAllCoroutines();

        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnUse).onClick -= _OnClickBtnUse;

        Pool.GetComponent<UIEventListener>(_btnRight).onClick -= _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick -= _OnClickBtnLeft;

        _imgHero = null;

        if (_uiPanel != null)
        {
            Pool.Recycle(_uiPanel.gameObject);
            _uiPanel = null;
        }

        _proxy.ClearAwards();
    }

    /// <summary>
    /// The paging buttons are shown only when _UpdateBoxLotteryAwards finds a page in that
    /// direction.
    /// </summary>
    private void _OnClickBtnLeft(GameObject go)
    {
        _currentPage -= 1;
        _UpdateBoxLotteryAwards();
    }

    private void _OnClickBtnRight(GameObject go)
    {
        _currentPage += 1;
        _UpdateBoxLotteryAwards();
    }

    /// <summary>
    /// Shows eight awards per page. With 19 awards, page 2 shows GetRange(16, 3), the right button
    /// hides because 19 &gt; 24 is false, and unused slots are cleared with null.
    /// </summary>
    private void _UpdateBoxLotteryAwards()
    {
        _btnRight.gameObject.SetActive(_proxy.awards.Count > (_currentPage + 1) * MAX_AWARDS_COUNT);
        _btnLeft.gameObject.SetActive(_currentPage >= 1);
        var showAwards = new List<ItemGoods>();
        if (_proxy.awards.Count - _currentPage * MAX_AWARDS_COUNT > 0)
        {
            showAwards = _proxy.awards.GetRange(_currentPage * MAX_AWARDS_COUNT, Mathf.Min(_proxy.awards.Count - _currentPage * MAX_AWARDS_COUNT ,MAX_AWARDS_COUNT));
        }

        for(var i = 0; i < awardPhalanx.items.Count; i++)
        {
            if(i < showAwards.Count)
            {
                Pool.GetComponent<BoxLotteryAwardItem>(awardPhalanx.items[i]).UpdateBoxLotteryAwardItem(showAwards[i]);
            }
            else
            {
                Pool.GetComponent<BoxLotteryAwardItem>(awardPhalanx.items[i]).UpdateBoxLotteryAwardItem(null);
            }
        }
    }

    /// <summary>
    /// Refreshes the box icon, grade colour and owned count, showing 0 when the box is not in the
    /// inventory. With fewer than 22 configured items, it logs an error and leaves the slots
    /// unchanged.
    /// </summary>
    public void UpdateBoxLotteryPanel()
    {
        _good = ItemManager.instance.GetGoodsEntity(_proxy.GetCurrentBoxId());

        _imgBoxIcon.spriteName = _good.icon;
        _imgBoxGrade.color = ItemManager.instance.GetGradeColor(_good.quality);

        _txtBoxCount.text = ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId()) == null ? "0" : ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId()).num.ToString();

        var boxLists = TPLManager.instance.GetBoxLotteryItems(_proxy.GetCurrentBoxId());
        if (boxLists.Count < MAX_LOTTERY_BOX_COUNT)
        {
            Log.Error("宝箱配置表长度不足" + boxLists.Count);
            return;
        }

        for (var i = 0; i < MAX_LOTTERY_BOX_COUNT; i++)
        {
            // Chips and heroes are drawn at the layout's scale and everything else at 1; only the
            // slot at _currentIndex is highlighted.
            Pool.GetComponent<BoxLotteryItems>(_items[i]).UpdateBoxLotteryItems(boxLists[i], boxLists[i].goodsEntity.type == (int)ItemGoods.GoodsType.CHIPS || boxLists[i].goodsEntity.type == (int)ItemGoods.GoodsType.HERO ? _scale : 1f, i == _currentIndex);
        }
    }

    /// <summary>
    /// Unhighlights the slot before index and highlights index, wrapping so that index 0 clears
    /// slot 21. It assumes the highlight moves one slot forward.
    /// </summary>
    public void UpdateBoxLotteryItemState(int index)
    {
        var preIndex = (index - 1 + MAX_LOTTERY_BOX_COUNT) % MAX_LOTTERY_BOX_COUNT;
        Pool.GetComponent<BoxLotteryItems>(_items[preIndex]).UpdateBoxLotteryItemsState(false);
        Pool.GetComponent<BoxLotteryItems>(_items[index]).UpdateBoxLotteryItemsState(true);
    }

    /// <summary>
    /// Creates any missing slots from the template and places them clockwise: 0-7 along the top at
    /// _spacing, 8-11 down the right side at _padding, 12-18 leftward along the bottom back to slot
    /// 0's x, and 19-21 up the left side, which closes the ring.
    /// </summary>
    private void _CreateBoxItems()
    {
        for (var i = 0; i < MAX_LOTTERY_BOX_COUNT; i++)
        {
            if (_items.Count <= i)
            {
                var go = NGUITools.AddChild(goTemplate.transform.parent.gameObject, goTemplate);
                go.name += i;
                go.SetActive(true);
                _items.Add(go);
            }
            if (i < MAX_COLUMN_COUNT)
            {
                _items[i].transform.localPosition = new Vector3(i * _spacing, 0, 0);
            }
            else if(i <= 8 + MAX_ROW_COUNT)
            {
                _items[i].transform.localPosition = _items[MAX_COLUMN_COUNT - 1].transform.localPosition + _padding* Vector3.down* (i+1-MAX_COLUMN_COUNT);
            }
            else if (i < MAX_COLUMN_COUNT + 8 + MAX_ROW_COUNT)
            {
                _items[i].transform.localPosition = _items[8 + MAX_ROW_COUNT].transform.localPosition + _spacing * Vector3.left * (i - MAX_COLUMN_COUNT - MAX_ROW_COUNT);
            }
            else
            {
                _items[i].transform.localPosition = _items[MAX_COLUMN_COUNT + 8 + MAX_ROW_COUNT - 1].transform.localPosition + _padding * Vector3.up* (i +1- MAX_COLUMN_COUNT - MAX_ROW_COUNT-8);
            }
        }
    }
}
