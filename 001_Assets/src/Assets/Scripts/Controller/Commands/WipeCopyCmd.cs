/*
 * Runs a wipe of a copy turn count times after checking stamina, free wipes and the elite daily
 * limit. It shows the rewards when the server answers. Execute takes one path: refuse, ask to pay
 * diamonds, offer an elite reset, or send directly. SendWipe registers the reply listener and
 * sends the request. _OnWipeCopyComplete updates the shared wipe counter and the reward panel,
 * using the _type that Execute stored.
 */
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WipeCopyCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var args = notification.Body as object[];

        Config.BookTurn turn = args[0] as Config.BookTurn;
        int count = (int)args[1];
        // A count of 0 is treated as one wipe.
        count = count == 0 ? 1 : count;
        int curWipeType = (int)args[2];  //表明是扫荡一次（1），还是一键扫荡
        _type = turn.type;
        Log.Debug("count" + count + "turn.lose" + turn.turn.lose_vit);
        // Stamina must cover every wipe. With vit 6 and count 10 the player needs 60; otherwise
        // the not-enough alert shows and nothing is sent.
        if (PlayerManager.me.playerPhysicalStrength < count * turn.turn.vit)
        {
            Pool.GetUI<Alert>("GUI_Alert").ShowPsNotEnough();
            return;
        }

        // Free wipes left are the VIP level's free_wipe_times minus the series' left_wipe_times.
        // With 10 and 7 that is 3, so a count of 5 takes this paid branch.
        if ((TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].free_wipe_times - BookManager.instance.GetSeriesData(turn.type).left_wipe_times) < count)
        {
            if (turn.type == DotaType.Normal)
            {
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()),
                                                               () =>
                                                               {
                                                                   // Diamonds are checked again on confirm, one per
                                                                   // wipe, and the paid request is sent with wipe type
                                                                   // 2.
                                                                   if (PlayerManager.me.playerDiamond < count)
                                                                   {
                                                                       Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough();
                                                                       return;
                                                                   }

                                                                   SendWipe(turn, count, 2);
                                                               },
                                                               null
                                                               );
                return;
            }

            if (turn.type == DotaType.Elite)
            {
                var turnData = BookManager.instance.GetTurnData(turn);

                // An elite turn already wiped maxTimes today needs a reset first. Once
                // break_times_today reaches the VIP reset allowance, only a hint alert is shown.
                if (turnData.wipe_times_today >= turn.turn.maxTimes)
                {
                    if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].reset_elite_times)  //vip 次数已经用完
                    {
                        Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                        return;
                    }

                    ShowResetEliteLevel(turn, turnData);
                    return;
                }

                Log.Debug("进入次数未超过可打次数");
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()),
                   () =>
                   {
                       if (PlayerManager.me.playerDiamond < count)
                       {
                           Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough();
                           return;
                       }

                       SendWipe(turn, count, 2);
                   },
                   null
                                                              );
                return;
            }
        }
        else     //没有超过次数
        {
            // Free wipes don't lift the elite daily cap, so it is checked on this path as well.
            if (turn.type == DotaType.Elite)
            {
                var turnData = BookManager.instance.GetTurnData(turn);

                if (turnData.wipe_times_today >= turn.turn.maxTimes)
                {
                    if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].reset_elite_times)  //vip 次数已经用完
                    {
                        Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                        return;
                    }

                    Log.Debug("turnData.break_times_today" + turnData.break_times_today);
                    ShowResetEliteLevel(turn, turnData);
                    return;
                }
            }
        }
        Log.Debug(count);
        // This is reached when the free wipes cover count and the elite cap isn't hit. It is also
        // reached for types other than normal and elite. The caller's wipe type is sent unchanged.
        SendWipe(turn, count, curWipeType);


    }

    /// <summary>
    /// Offers a paid reset of an elite turn's daily wipes. The price is GetEliteBreakDiamond for
    /// the next reset, break_times_today + 1. Diamonds are checked again on confirm before the
    /// reset request is sent.
    /// </summary>
    void ShowResetEliteLevel(Config.BookTurn turn, Turn_data turnData)
    {
        Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips", BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()),
                                                       () =>
           {
               if (PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1))
               {
                   ProtocolManager.Send(12905, new Reset_Elite_Wipe_TimeUp()
                   {
                       turn_id = turn.id,
                       type = (byte)turn.type
                   });
               }
               else
               {
                   Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough();
               }
           },
           null
                                                       );
    }

    /// <summary>
    /// A null turn sends nothing. Otherwise the listener is added before sending, and count is
    /// narrowed to short and the wipe type to byte.
    /// </summary>
    private void SendWipe(Config.BookTurn turn, int count, int wipeType)
    {
        if (turn != null)
        {
            ProtocolManager.AddListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);

            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

            ProtocolManager.Send(12904, new Wipe_copyUp()
            {
                turn_id = turn.id,
                type = (byte)turn.type,
                wipe_times = (short)count,
                wipe_type = (byte)wipeType
            });
        }
    }

    private void _OnWipeCopyComplete(int errCode, Wipe_copyDown[] down = null)
    {
        ProtocolManager.RemoveListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);
        if (errCode == 0)
        {
            //扫荡界面右上方的扫荡券数字要更新
            BookManager.instance.GetSeriesData(_type).left_wipe_times += down.Length;
            // The counter grows by one per returned result and is capped at free_wipe_times. With
            // a cap of 10, a value of 8 and three results, it becomes 11 and then 10.
            BookManager.instance.GetSeriesData(_type).left_wipe_times = UnityEngine.Mathf.Min(TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].free_wipe_times, BookManager.instance.GetSeriesData(_type).left_wipe_times);

            int leftWipeTimes = BookManager.instance.GetSeriesData(_type).left_wipe_times;

            // The same value is copied to every series, so all copy types share one free-wipe
            // count.
            BookManager.instance.seriesData.ForEach(item => item.left_wipe_times = leftWipeTimes);

            // The reward panel is taken from the pool once and reused by later replies to this
            // command object.
            if (_panel == null)
            {
                var gameObject = Pool.GetUI("GUI_CopyWipeReward");

                _panel = gameObject.GetComponent<WipeCopyDotaReward>();
            }

            _panel.UpdateContent(down);

            SendNotification("UPDATE_CHAPTER");
        }
        else
        {
            Log.Debug("扫荡失败" + errCode);
        }
    }

    WipeCopyDotaReward _panel;
    DotaType _type;
}
