/*
 * Result page for the drawn lottery. UpdateSuperLotteryResultPanel reads the proxy's result and
 * the player's bets. It lists every bet, counts how many of each bet's numbers are among the drawn
 * ones, and sorts the bets into three prize lists, each drawn with a count label. The reward
 * button is enabled from the result's canGetReward and calls the proxy's GetReward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

// The drawn lotto: the player's bets, those that matched all, two or one of the drawn numbers, and the reward to claim.
public class SuperLotteryResultPanel : Panel
{
    /// <summary>
    /// Searched for again on every access, since it is not cached.
    /// </summary>
    private Layout_SuperLotteryResultPanel _layout
    {
        get { return GetComponent<Layout_SuperLotteryResultPanel>(); }
    }

    private SuperLotteryProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnGetReward).onClick += _OnClickGetReward;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick += _OnClickHelp;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.btnGetReward).onClick -= _OnClickGetReward;
        Pool.GetComponent<UIEventListener>(_layout.btnHelp).onClick -= _OnClickHelp;
    }

    public void UpdateSuperLotteryResultPanel()
    {
        NetProtocol.Get_superlottery_resultDown result = _proxy.result;
        // With no drawn numbers, an empty array is used, so every bet counts 0 matches and goes in
        // no list.
        int[] drawn = result.results ?? new int[0];
        List<int[]> bets = _proxy.myBets;
        int count = bets.Count;
        _layout.myBetphalanx.Reset(count, 1, count);
        // Index 0 holds bets that matched every drawn number, index 1 those missing one, and index
        // 2 those missing two.
        List<int[]>[] byMatches = { new List<int[]>(), new List<int[]>(), new List<int[]>() };
        for (int i = 0; i < count; i++)
        {
            SuperLotteryPanel.ShowNumbers(Pool.GetComponent<Layout_SuperLotteryIconList>(_layout.myBetphalanx.items[i]).phalanx, bets[i]);
            // Counts the bet's numbers that appear anywhere in the drawn array.
            int matches = Array.FindAll(bets[i], n => Array.IndexOf(drawn, n) >= 0).Length;
            int rank = drawn.Length - matches;
            // With 3 drawn numbers, 3 matches give rank 0, 2 give rank 1 and 1 gives rank 2. A bet
            // with no match, or one missing more than two numbers, is still listed above but wins
            // nothing.
            if (matches > 0 && rank < byMatches.Length)
            {
                byMatches[rank].Add(bets[i]);
            }
        }
        _ShowRank(_layout.firstRewardPhalanx, _layout.txtFirstReward, byMatches[0]);
        _ShowRank(_layout.secondRewardPhalanx, _layout.txtSecondReward, byMatches[1]);
        _ShowRank(_layout.thirdRewardPhalanx, _layout.txtThirdReward, byMatches[2]);
        // Only the value 1 enables the reward button.
        SetBetRewardBtnEnable(result.canGetReward == 1);
    }

    public void SetBetRewardBtnEnable(bool enable)
    {
        _layout.btnGetReward.isEnabled = enable;
    }

    private static void _ShowRank(Phalanx phalanx, UILabel label, List<int[]> bets)
    {
        // Each prize list gets one row per bet plus a label with the number of bets. An empty list
        // shows no rows and "0".
        phalanx.Reset(bets.Count, 1, bets.Count);
        for (int i = 0; i < bets.Count; i++)
        {
            SuperLotteryPanel.ShowNumbers(Pool.GetComponent<Layout_SuperLotteryIconList>(phalanx.items[i]).phalanx, bets[i]);
        }
        label.text = bets.Count.ToString();
    }

    private void _OnClickGetReward(GameObject go)
    {
        Audio.PlayClickOk();
        _proxy.GetReward();
    }

    private void _OnClickHelp(GameObject go)
    {
        Audio.PlayClickOk();
        SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_HELP_PANEL);
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        SendNotification(SuperLotteryNotes.HIDE_SUPER_LOTTERY_RESULT_PANEL);
    }
}
