/*
 * Keeps the super lottery's server state and the bet the player is building. A state push of 0
 * clears the current bet, shows the panel, asks for the panel data and turns on the pool pushes;
 * any other state asks for the results. Each reply stores its fields and sends a notification for
 * the panel, and the info, bet and result replies all replace myBets through _SetBets. OnRegister
 * and OnRemove subscribe and unsubscribe the same seven handlers.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The super lottery (lotto): whether it runs (37005), its state (37000), the panel's data (37001), the pool's pushes (37002),
// bets (37003), results (37006) and the reward (37007).
public class SuperLotteryProxy : Proxy
{
    public new static string NAME = "SuperLotteryProxy";

    public const int NUMBER_COUNT = 20;     // numbers to bet on (the panel's 5 rows of 4)
    public const int BET_SIZE = 3;          // numbers in one bet

    /// <summary>
    /// Set from the last successful open/close push: true when its state is 0.
    /// </summary>
    public bool isSuperLotteryOpen;
    public int allBonus;
    public bool canBuy;
    /// <summary>
    /// Every bet the server lists for the player, replaced whole on each info, bet or result reply.
    /// </summary>
    public List<int[]> myBets = new List<int[]>();
    /// <summary>
    /// Numbers picked so far, in pick order; cleared on state 0 and after an accepted bet.
    /// </summary>
    public List<int> currentBet = new List<int>();
    public Get_superlottery_resultDown result;

    public SuperLotteryProxy() : base(NAME) { }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<Send_superlottery_is_closeDown>>(PackageType.GET_SUPERLOTTERY_IS_CLOSE, _OnIsClose);
        ProtocolManager.AddListener<PtAction<Send_superlottery_stateDown>>(PackageType.GET_SUPERLOTTERY_STATE, _OnState);
        ProtocolManager.AddListener<PtAction<Get_superlottery_infoDown>>(PackageType.GET_SUPERLOTTERY_INFO, _OnInfo);
        ProtocolManager.AddListener<PtAction<Get_superlottery_bonusDown>>(PackageType.GET_SUPERLOTTERY_BONUS, _OnBonus);
        ProtocolManager.AddListener<PtAction<Send_superlottery_betDown>>(PackageType.SEND_SUPERLOTTERY_BET, _OnBet);
        ProtocolManager.AddListener<PtAction<Get_superlottery_resultDown>>(PackageType.GET_SUPERLOTTERY_RESULT, _OnResult);
        ProtocolManager.AddListener<PtAction<Get_superlottery_rewardDown>>(PackageType.GET_SUPERLOTTERY_REWARD, _OnReward);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_is_closeDown>>(PackageType.GET_SUPERLOTTERY_IS_CLOSE, _OnIsClose);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_stateDown>>(PackageType.GET_SUPERLOTTERY_STATE, _OnState);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_infoDown>>(PackageType.GET_SUPERLOTTERY_INFO, _OnInfo);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_bonusDown>>(PackageType.GET_SUPERLOTTERY_BONUS, _OnBonus);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_betDown>>(PackageType.SEND_SUPERLOTTERY_BET, _OnBet);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_resultDown>>(PackageType.GET_SUPERLOTTERY_RESULT, _OnResult);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_rewardDown>>(PackageType.GET_SUPERLOTTERY_REWARD, _OnReward);
    }

    // The pool's total is pushed only while the panel is open.
    public void OpenBonusPush(bool open)
    {
        // The flag is sent as a byte, 1 or 0.
        ProtocolManager.Send(PackageType.OPEN_SUPERLOTTERY, new Open_superlotteryUp { isOpen = (byte)(open ? 1 : 0) });
    }

    // Picks or unpicks a number of the bet being made; a full bet takes no more.
    public bool ToggleNumber(int number)
    {
        // Example: with [3, 7], toggling 7 leaves [3]; with [3, 7, 9], toggling 12 returns false
        // and changes nothing.
        if (currentBet.Remove(number))
        {
            return true;
        }
        // Any int is accepted; the number's range is not checked here.
        if (currentBet.Count >= BET_SIZE)
        {
            return false;
        }
        currentBet.Add(number);
        return true;
    }

    public void SendBet()
    {
        // canBuy comes from the last info or bet reply and stays false until one arrives.
        if (!canBuy)
        {
            Hint.Show(OTManager.Get("super_lottery_cannot_bet"));
            return;
        }
        if (currentBet.Count < BET_SIZE)
        {
            Hint.Show(OTManager.Get("super_lottery_pick_numbers", BET_SIZE.ToString()));
            return;
        }
        // The picked numbers are kept after sending; _OnBet clears them only when the server
        // accepts.
        ProtocolManager.Send(PackageType.SEND_SUPERLOTTERY_BET, new Send_superlottery_betUp { current_bet_list = currentBet.ToArray() });
    }

    public void GetReward()
    {
        // Sent with no body.
        ProtocolManager.Send(PackageType.GET_SUPERLOTTERY_REWARD, null);
    }

    private void _OnIsClose(int errCode, Send_superlottery_is_closeDown down)
    {
        if (errCode == 0 && down != null)
        {
            isSuperLotteryOpen = down.state == 0;
            EventManager.Dispatch(PlayerManager.instance, SuperLotteryNotes.UPDATE_SUPER_LOTTERY_RED_POINT);
        }
    }

    // 0: bets are taken, the panel opens; 1: the numbers are drawn, the results are asked for.
    private void _OnState(int errCode, Send_superlottery_stateDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        if (down.state == 0)
        {
            // A new betting round starts with nothing picked.
            currentBet.Clear();
            SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL);
            ProtocolManager.Send(PackageType.GET_SUPERLOTTERY_INFO, null);
            OpenBonusPush(true);
        }
        else
        {
            ProtocolManager.Send(PackageType.GET_SUPERLOTTERY_RESULT, null);
        }
    }

    private void _OnInfo(int errCode, Get_superlottery_infoDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        allBonus = down.all_bonus;
        // 1 means bets are taken; any other value makes SendBet refuse.
        canBuy = down.canBuy == 1;
        _SetBets(down.my_bet_lists);
        SendNotification(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_PANEL);
    }

    private void _OnBonus(int errCode, Get_superlottery_bonusDown down)
    {
        if (errCode == 0 && down != null)
        {
            allBonus = down.all_bonus;
            SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_ALL_BOUNS);
        }
    }

    private void _OnBet(int errCode, Send_superlottery_betDown down)
    {
        // A refused bet leaves currentBet and myBets as they were.
        if (errCode != 0 || down == null)
        {
            return;
        }
        canBuy = down.canBuy == 1;
        currentBet.Clear();
        _SetBets(down.my_bet_lists);
        SendNotification(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST);
        SendNotification(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND);
    }

    private void _OnResult(int errCode, Get_superlottery_resultDown down)
    {
        if (errCode == 0 && down != null)
        {
            // Kept so that _OnReward can clear its canGetReward flag later.
            result = down;
            _SetBets(down.my_bet_lists);
            SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL);
        }
    }

    // 0 claimed, 1 nothing to claim, 2 claimed already.
    private void _OnReward(int errCode, Get_superlottery_rewardDown down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        if (down.result == 0)
        {
            GoodsEntity goods = ItemManager.instance.GetGoodsEntity(down.goodsId);
            // Falls back to the goods id when the item table has no such goods.
            Hint.Show(OTManager.Get("super_lottery_reward_got", goods != null ? goods.goods_name : down.goodsId.ToString()));
        }
        else
        {
            // Other results choose the text key by number, e.g. result 2 reads
            // super_lottery_reward_2.
            Hint.Show(OTManager.Get("super_lottery_reward_" + down.result));
        }
        if (result != null)
        {
            // Whatever the outcome, the stored result is marked as having nothing to claim before
            // the reward button is told to change.
            result.canGetReward = 0;
        }
        SendNotification(SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN);
    }

    private void _SetBets(My_bet_lists[] lists)
    {
        myBets.Clear();
        // A null list gives no bets and a null bet gives an empty array, so myBets never holds
        // null.
        foreach (My_bet_lists it in lists ?? new My_bet_lists[0])
        {
            myBets.Add(it.bet_list ?? new int[0]);
        }
    }
}
