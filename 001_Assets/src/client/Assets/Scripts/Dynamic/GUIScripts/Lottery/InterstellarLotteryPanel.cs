/*
 * On init it finds its child widgets, hooks the close button and the manager's update event, and
 * requests the merchant data. The update event and the close button are only forwarded as
 * notifications, and the list is drawn when UpdateInterstellarLotteryPanel is called.
 */
using System;
using UnityEngine;
using Basic.Managers;

// The interstellar travelling merchant: asks for his goods (23003) and lists those he brings this time.
public class InterstellarLotteryPanel : Panel
{
    private AsynPhalanx _phalanx;
    private UIButton _btnClose;

    protected override void _Init()
    {
        _phalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "phalanx", true);
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
        EventManager.AddListener<Action>(LotteryGoodsManager.Instance, LotteryGoodsManager.UPDATE_LOTTERY, _OnLotteryUpdate);
        SendNotification(Notes.GET_INTERSTELLAR_LOTTERY_DATE);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
        EventManager.RemoveListener<Action>(LotteryGoodsManager.Instance, LotteryGoodsManager.UPDATE_LOTTERY, _OnLotteryUpdate);
    }

    private void _OnLotteryUpdate()
    {
        SendNotification(Notes.UPDATE_INTERSTELLAR_LOTTERY);
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Closing goes through HIDE_INTERSTELLAR_LOTTERY instead of ToClosePanel.
        SendNotification(Notes.HIDE_INTERSTELLAR_LOTTERY);
    }

    public void UpdateInterstellarLotteryPanel()
    {
        // Keeps the template items the manager has data for; for example, with ids 1, 2 and 3 and
        // data only for 2, one row is built, and a null table yields none.
        LotteryGoodsTplItem[] goods = Array.FindAll(TPLManager.instance.lotteryGoodsTplItems ?? new LotteryGoodsTplItem[0],
            it => LotteryGoodsManager.Instance.GetInterstellarDataByID(it.id) != null);
        _phalanx.Build<InterstellarLotteryItem, LotteryGoodsTplItem>(goods.Length, 1, goods);
    }
}
