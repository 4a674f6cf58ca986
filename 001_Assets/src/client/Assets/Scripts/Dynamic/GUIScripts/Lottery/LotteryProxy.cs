/*
 * Sends the lottery requests to the server and handles purchase replies. Message 23002 is used
 * both to send a LotteryUp and to receive a BuyLotteryGoodsResult. The listener is active only
 * between OnRegister and OnRemove.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;
using Basic.Net.Protocol;

public class LotteryProxy:Proxy 
{
    public LotteryProxy():base(NAME)
    {
        
    }
    public static string NAME="LotteryProxy";

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<BuyLotteryGoodsResult>>(23002, _OnBuyComplete);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<BuyLotteryGoodsResult>>(23002, _OnBuyComplete);

    }

    private void _OnBuyComplete(int errCode, BuyLotteryGoodsResult down = null)
    {
        // Only a zero error code is handled, and other codes are ignored here. The result is
        // stored in LotteryGoodsDownManager before SHOW_LOTTERYGOODS is sent, so the reward panel
        // can read it.
        if (errCode == 0)
        {
            Audio.PlayClip("OpenReward");
            var count = down.Item.Length;
            LotteryGoodsDownManager.Instance.UpdateData(down);
            Facade.SendNotification(Notes.SHOW_LOTTERYGOODS);
        }
    }

    public void GetLotteryData()
    {
        ProtocolManager.instance.SendMessage(23001, null);

    }
    public void GetInterstellarLotteryDate()
    {
        Log.Debug(" --------------------- get data ");
        // 发送抽奖协议
        ProtocolManager.instance.SendMessage(23003, null);
    }
    public void BuyLotteryGoods(int GoodsId)
    {
        var sendData = new LotteryUp() { goodsId = GoodsId };
        ProtocolManager.instance.SendMessage(23002, sendData);
    }
}
