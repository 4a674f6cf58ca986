/*
 * Shows a panel of six reward items and runs a short highlight that steps from item to item every
 * 0.1 seconds. _Init lays the items out through PhalanxBox and pushes items 2 and 3 apart by
 * fOffset. It then collects each item's LotteryGoodsItem and starts the StartMove coroutine. Both
 * buttons close the panel the same way, by playing the close clip and sending HIDE_SOULBOX.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class SoulBoxPanel : Panel
{
    private Layout_SoulBoxPanel _mLayout;
    public SoulBoxPanel() { }
    private Layout_SoulBoxPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SoulBoxPanel>();
            }
            return _mLayout;
        }
    }

    public PhalanxBox phalanxBox { get { return _layout.phalanxBox; } }
    public UIButton btnAgain { get { return _layout.btnAgain; } }
    public UIButton btnEnter { get { return _layout.btnEnter; } }
    public GameObject m_objAllButton { get { return _layout.m_objAllButton; } }

    public Vector2 vec2InitPosition { get { return _layout.vec2InitPosition; } }
    public Vector2 vec2Spacing { get { return _layout.vec2Spacing; } }
    public float fOffset { get { return _layout.fOffset; } }
    public float fRotationTime { get { return _layout.fRotationTime; } }

    private List<LotteryGoodsItem> _lotteryGoodsItemList = new List<LotteryGoodsItem>();

    protected override void _Init()
    {
        phalanxBox.Reset(3, 2, 6);
        var offset = new Vector3(fOffset, 0f, 0f);
        // Items 2 and 3 only exist once Reset has built the six items, so the offset has to come
        // after it. The two items move in opposite directions along x by fOffset.
        phalanxBox.items[2].transform.localPosition -= offset;
        phalanxBox.items[3].transform.localPosition += offset;
        UpdateSoulBox();
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(btnAgain).onClick += _OnClickAgain;
    }

    void _OnClickAgain(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification("HIDE_SOULBOX");
    }

    void _OnClickEnter(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification("HIDE_SOULBOX");
    }

    public void UpdateSoulBox()
    {
        // A fresh list is built on each call, so repeated calls never hold items from an earlier
        // layout.
        _lotteryGoodsItemList = new List<LotteryGoodsItem>();
        for (int i = 0, imax = phalanxBox.items.Count; i < imax; ++i)
        {
            LotteryGoodsItem lot = Pool.GetComponent<LotteryGoodsItem>(phalanxBox.items[i]);
            if (lot == null)
            {
                Log.Error("Lottery Goods Item no find !!!!!");
            }
            _lotteryGoodsItemList.Add(lot);
        }
        // Stopping by name first keeps a second call from running two highlight cycles at once
        // that would switch effects against each other.
        StopCoroutine("StartMove");
        StartCoroutine("StartMove");
    }

    IEnumerator StartMove()
    {
        float rotationTime = 0f;
        int index = 0;
        int maxNum = _lotteryGoodsItemList.Count;
        // Runs about fRotationTime / 0.1 steps, e.g. roughly ten steps for an fRotationTime of 1.
        // The maxNum check skips the loop for an empty list, where the modulo would divide by
        // zero. Each step turns off the lit item and lights the next, wrapping from the last back
        // to 0, so the item reached on the final step stays lit.
        while (rotationTime < fRotationTime && maxNum > 0)
        {
            _lotteryGoodsItemList[index].ShowEffect(false);
            index = ++index % maxNum;
            _lotteryGoodsItemList[index].ShowEffect(true);
            rotationTime += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected override void _Dispose()
    {
        // Removes the handlers added in _Init so a reused object does not call them twice.
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;
        Pool.GetComponent<UIEventListener>(btnAgain).onClick -= _OnClickAgain;
    }
}
