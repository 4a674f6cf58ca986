/*
 * Backpack data and network access. It sends sell and use requests, listens for the sell, use and
 * open-box replies under the same message ids, and turns them, along with ItemManager's
 * "UPDATE_BACKPACK" event, into notifications for the mediator. It also tracks the box being
 * opened and collects the lottery awards. The listeners exist only between OnRegister and
 * OnRemove, which remove the same four.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Logic;
using Basic.Managers;
using Basic.TPL;
using Basic.Constant;
using Basic.Net.Protocol;
using NetProtocol;

/// <summary>
/// 背包代理类
/// </summary>
public class BackPackProxy : Proxy
{
    public static string NAME = "BackPackProxy";
    /// <summary>
    /// This must be set through SetCurrentBoxId before an open-box reply arrives, because the reply
    /// is matched against this box's lottery items.
    /// </summary>
    private int _currentBoxId;
    private int _lotteryBoxIndex;
    /// <summary>
    /// Awards are added here until ClearAwards replaces the list; a caller that still holds the old
    /// list keeps the old contents.
    /// </summary>
    private List<ItemGoods> _awards;

    public BackPackProxy() : base(NAME) { }

    public override void OnRegister()
    {
        // These are reset before the listeners are added, so a reply that arrives after
        // registration sees a clean state.
        _currentBoxId = 0;
        _awards = new List<ItemGoods>();
        base.OnRegister();

        ProtocolManager.AddListener<PtAction<SellResult>>(15522, _OnSellGoods);
        ProtocolManager.AddListener<PtAction<UseGoods>>(15550, _OnUseGoods);

        ProtocolManager.AddListener<PtAction<OpenBoxResultDown>>(15538, _OnOpenBoxResult);

        EventManager.AddListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack, false, false);
    }

    public int lotteryBoxIndex
    {
        get { return _lotteryBoxIndex; }
    }
    public List<ItemGoods> awards
    {
        get { return _awards; }
    }

    private void _OnOpenBoxResult(int errCode, OpenBoxResultDown down)
    {
        if (errCode == 0)
        {
            _lotteryBoxIndex = 0;
            // Finds the lottery item whose goodsId and num both equal the first result. For
            // example, items {5,1},{7,3} with result {7,3} give index 1. When no item matches,
            // FindIndex returns -1.
            _lotteryBoxIndex = TPLManager.instance.GetBoxLotteryItems(_currentBoxId).FindIndex((ItemGoods item) => {
                return item.goodsId == down.results[0].goodsId && item.num == down.results[0].num;
            });
            if(_lotteryBoxIndex == -1)
            {
                Hint.Show(OTManager.Get("box_lottery_not_enough"));
            }
            else
            {
                // The award is added before the notification, so the panel can read it when the
                // spin starts.
                _awards.Add(TPLManager.instance.GetBoxLotteryItems(_currentBoxId)[_lotteryBoxIndex]);
                SendNotification("SHOW_BOX_LOTTERY_STATE");
                Log.Debug("物品下标为" + _lotteryBoxIndex);
            }
        }
    }

    public void ClearAwards()
    {
        _awards = new List<ItemGoods>();
    }

    private void _OnUseGoods(int errCode, UseGoods down = null)
    {
        if (errCode == 0)  // Success
        {
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(down.goodsId);
        }
    }
    public void SetCurrentBoxId(int id)
    {
        _currentBoxId = id;
    }
    public int GetCurrentBoxId()
    {
        return _currentBoxId;
    }
    private void _OnSellGoods(int errCode, SellResult down = null)
    {
        if (errCode == 0)
        {
            Audio.PlayClip("SaleGood");
            // The server result is passed on as the body, but the mediator only closes the sell
            // panel.
            SendNotification("SELL_GOODS_SUCCESS", down);
        }
    }

    private void _OnUpdateBackpack()
    {
        SendNotification("BACKPACK_UPDATE");
    }

    public override void OnRemove()
    {
        base.OnRemove();
        ProtocolManager.RemoveListener<PtAction<SellResult>>(15522, _OnSellGoods);
        ProtocolManager.RemoveListener<PtAction<UseGoods>>(15550, _OnUseGoods);

        ProtocolManager.RemoveListener<PtAction<OpenBoxResultDown>>(15538, _OnOpenBoxResult);

        EventManager.RemoveListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
    }

    public void UseGoods(int heroId, int _goodsId, short count)
    {
        // The request uses the same message id, 15550, as the reply listener set up in OnRegister.
        ProtocolManager.instance.SendMessage(15550, new RequestUseGoods()
        {
            heroId = heroId,
            goodsId = _goodsId,
            useNum = count
        });
    }


    /// <summary>
    /// args[0] is the goodsId and args[1] the count; the count is cast to short, so values above
    /// 32767 wrap around.
    /// </summary>
    public void SellGoods(params int[] args)
    {
        ProtocolManager.instance.SendMessage(15522, new SellGoods
        {
            goodsId = args[0],
            num = (short)(args[1])
        });
    }
}
