/*
 * Holds the client-side PVP state in a PureMVC proxy: player info, the ranking list, an opponent's
 * pet lineup, fight records, the max-rank reward and the buy notice text. OnRegister hooks the
 * protocol replies and at once requests rank info (21007) and rewards (17001). OnRemove unhooks
 * the same set and clears three of the cached replies. Each reply handler stores its payload,
 * often sorting it, and broadcasts a notification string so panels re-read these public fields.
 * The challenge flow runs from CheckPVPChallengeTime (22001) to the formation screen, or to a buy
 * or reset dialog that sends 21006 or 22004 after local checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using Basic;

public class PVPProxy : Proxy
{
    /// <summary>
    /// These are reply codes of 22001. The first leads to the buy-more-challenges dialog, and the
    /// second to the dialog that resets the challenge timer.
    /// </summary>
    private const int ERR_PVP_FIGHT_COUNT = 2100000;
    private const int ERR_PVP_FIGHT_TIME = 2100001;

    /// <summary>
    /// Selects which entry of get_Fight_RecordDown the two share methods read. The caller must set
    /// it before sharing.
    /// </summary>
    public int index;
    public new static string NAME = "PVPProxy";

    /// <summary>
    /// These diamond costs are checked on the client before the reset or buy request is sent, and
    /// they are also shown in the prompts.
    /// </summary>
    public const int RESETNEEDDIAMOND = 50;
    public const int BUYNEEDDIAMOND = 100;
    public Pvp_player_infoDown pvp_player_down;
    public Pvp_rank_dataDown player_RankDown;
    public Player_pet_list[] playerPet_List;
    public Buy_pvp_timesDown buy_pvp_timesDown;
    long _currentChallengePlayerId;
    /// <summary>
    /// The target id that _OnClickFightDelegate sends, so it must be set before ChallengePlayer.
    /// </summary>
    public long currentChallengePlayerId { get { return _currentChallengePlayerId; } set { _currentChallengePlayerId = value; } }
    public Get_Fight_RecordDown[] get_Fight_RecordDown;

    public Dictionary<string, string> tplIconNameToSpriteName;

    public Rank_pvp_MaxDown rankData;
    /// <summary>
    /// Set on any 21009 reply, whatever its error code, and not cleared by this class.
    /// </summary>
    public bool isMaxRank;
    public bool isFirstWin;

    string _notice;
    /// <summary>
    /// The setter is private, and the buy handler writes the backing field directly.
    /// </summary>
    public string notice
    {
        get { return _notice; }
        private set { _notice = value; }
    }

    public Pvp_reward_tplDown pvp_reward_tplDown;

    public PVPProxy()
        : base(NAME)
    {
    }
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
        ProtocolManager.AddListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);
        ProtocolManager.AddListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
        ProtocolManager.AddListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);
        ProtocolManager.AddListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
        ProtocolManager.AddListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
        ProtocolManager.AddListener(64004, _OnPVPTeamUpdate);


        ProtocolManager.AddListener(22001, _OnPVPCheckChallengeTime);
        ProtocolManager.AddListener(22004, _OnPVPResetDown);
        ProtocolManager.AddListener(21008, _OnPVPNotice);
        ProtocolManager.AddListener<PtAction<Rank_pvp_MaxDown>>(21009, _OnPVPRankReword);
        ProtocolManager.AddListener<PtAction<Rank_pvp_winCountDown>>(21011, _OnPVPWinCount);
        GetPVPRankInfo();
        GetPVPReward();
    }
    /// <summary>
    /// The result depends on the starting value. Starting false, it ends true only if exactly one
    /// entry equals 1: [0,1,0] gives true, while [1,1] sets true and then false and stops. Starting
    /// true, any entry equal to 1 makes it false, and none leaves it true.
    /// </summary>
    void _OnPVPWinCount(int errCode, Rank_pvp_winCountDown down = null)
    {
        if (errCode == 0)
        {
            for (int i = 0; i < down.winCount.Length; i++)
            {
                if (!isFirstWin)
                {
                    if (down.winCount[i] == 1)
                    {
                        isFirstWin = true;
                    }
                }
                else if (down.winCount[i] == 1)
                {
                    isFirstWin = false;
                    break;
                }
            }
        }
    }

    void _OnPVPTeamUpdate(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            SendNotification("UPADAE_PVP_PANEL");
        }
    }
    void _OnPVPRankReword(int errCode, Rank_pvp_MaxDown down = null)
    {
        // The payload is stored as given, even on an error code.
        rankData = down;
        isMaxRank = true;
    }
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
        ProtocolManager.RemoveListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);
        ProtocolManager.RemoveListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
        ProtocolManager.RemoveListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);
        ProtocolManager.RemoveListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
        ProtocolManager.RemoveListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
        ProtocolManager.RemoveListener(64004, _OnPVPTeamUpdate);


        ProtocolManager.RemoveListener(22001, _OnPVPCheckChallengeTime);
        ProtocolManager.RemoveListener(22004, _OnPVPResetDown);
        ProtocolManager.RemoveListener(21008, _OnPVPNotice);
        ProtocolManager.RemoveListener<PtAction<Rank_pvp_MaxDown>>(21009, _OnPVPRankReword);
        ProtocolManager.RemoveListener<PtAction<Rank_pvp_winCountDown>>(21011, _OnPVPWinCount);
        // Only these three caches are cleared. Pets, records and rankData survive removal.
        pvp_player_down = null;
        player_RankDown = null;
        buy_pvp_timesDown = null;
    }
    /// <summary>
    /// Code 0 also sets the manager's isOperate flag, but the panel refresh is sent whatever the
    /// code.
    /// </summary>
    void _OnPVPNotice(params object[] args)
    {
        Debug.Log("收到别人打我");
        Log.Debug("-------------------------------------------收到别人打我 ---------------------------------------------");
        if ((int)args[0] == 0)
        {
            PVPManager.instance.isOperate = true;
        }
        SendNotification("UPADAE_PVP_PANEL");
    }
    void _OnPVPResetDown(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            // The cooldown is zeroed locally without a fresh 21004, so pvp_player_down must
            // already be loaded.
            this.pvp_player_down.pvp_internal_time = 0;
            SendNotification("UPADAE_PVP_PANEL");
        }
        else
        {
            Log.Debug((int)args[0]);
        }
    }
    void _OnPVPBuyTime(int errCode, Buy_pvp_timesDown down = null)
    {
        // The notice panel is hidden first, whether or not the purchase succeeded.
        SendNotification("HIDE_PVP_NOTICE_PANEL");
        if (errCode == 0)
        {
            //@description=购买成功
            _notice = OTManager.Get("PVP_buy_success");
            // On success, the new times and buy count are copied into the cached player info
            // before panels are told to refresh.
            pvp_player_down.pvp_times = down.pvp_times;
            pvp_player_down.buy_pvp_time = down.pvp_buy_times;
            SendNotification("UPDATE_PVP_TIMES");
            SendNotification("SHOW_PVP_BUY_NOTICE");
        }
    }
    void _OnPVPCheckChallengeTime(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            ChallengePlayer();
        }
        else if ((int)args[0] == ERR_PVP_FIGHT_COUNT)
        {
            // The VIP template is indexed by the player's VIP level. A max_buy_pvp_times of 0
            // shows a recharge alert instead of opening the buy dialog.
            if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_pvp_time"));
                return;
            }
            SendEnsureRecharge();
        }
        else if ((int)args[0] == ERR_PVP_FIGHT_TIME)
        {
            //@description=充值可重置pvp时间
            if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_reset_pvp_cd"));
                return;
            }

            ResetPVP();
        }
    }
    void _OnPVPRankInfoUpdate(int errorcode, Pvp_rank_dataDown args)
    {
        if (errorcode == 0)
        {
            player_RankDown = args;
            // Sorts by ascending rank in place, and the ranking tab builds its list in this order.
            Array.Sort(player_RankDown.rank_player_list, (Player_list p1, Player_list p2) => { return p1.rank.CompareTo(p2.rank); });
            SendNotification("UPDATE_PVP_RANK_PANEL");
        }
        else
        {
            Log.Debug("获取PVP排行面板信息失败");
        }
    }

    void _OnPlayerPetUpdate(int errorcode, Player_pet_list[] args = null)
    {
        if (errorcode == 0)
        {
            playerPet_List = args;
            for (int i = 0; i < playerPet_List.Length; i++)
            {
                // Sorts the lineup by ascending queue before panels are notified.
                Array.Sort(playerPet_List, (Player_pet_list p1, Player_pet_list p2) => { return p1.queue.CompareTo(p2.queue); });
            }
            SendNotification("Get_PLAYER_PET_INFO");
        }
    }

    void _OnPVPInfoUpdate(int errorcode, Pvp_player_infoDown args)
    {
        if (errorcode == 0)
        {
            pvp_player_down = args;
            SendNotification("UPADAE_PVP_PANEL");
        }
    }
    void _OnRequestFightDataDown(int errCode, Request_fight_dataDown down = null)
    {
        if (errCode == 0)
        {
            // The fight data becomes the notification body for the replay.
            SendNotification("REPLAY_PVP_RECORD", down.fight_data);
        }
        else
        {
            Log.Debug("获取战报信息");
        }
    }
    //排序
    void _OnPVPFightRecordDown(int errCode, Get_Fight_RecordDown[] down = null)
    {
        if (errCode == 0)
        {
            get_Fight_RecordDown = down;
            // Comparing p2 to p1 sorts by descending fight_time, so the newest record comes first.
            Array.Sort(get_Fight_RecordDown, (Get_Fight_RecordDown p1, Get_Fight_RecordDown p2) => { return p2.fight_time.CompareTo(p1.fight_time); });
            SendNotification("UPDATE_PVP_FIGHT_RECORD_PANEL");
        }
    }
    #region Client_To_Server
    public void GetPVPInfo()
    {
        ProtocolManager.instance.SendMessage(21004);
    }
    public void ChallengePlayer()
    {
        // Opens formation type 8, and confirming it runs _OnClickFightDelegate.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 8, onConfirm = _OnClickFightDelegate });
    }
    void _OnClickFightDelegate()
    {
        // The body is an array holding the formation-8 hero IDs and then the opponent id.
        object[] _param = new object[] { HeroManager.instance.GetTeamHeroIDs(8), currentChallengePlayerId };
        SendNotification("ENGER_PVP_DOTA", _param);
    }

    public void GetPVPReward()
    {
        ProtocolManager.instance.SendMessage(17001);
    }
    public void CheckPVPChallengeTime()
    {
        ProtocolManager.instance.SendMessage(22001);
    }
    public void GetPlayerInfo(long _playerId)
    {
        // The reply, 21010, is stored by _OnPlayerPetUpdate.
        ProtocolManager.instance.SendMessage(21010, new Pvp_PlayerPet_dataUp() { playerId = _playerId });

    }
    public void SendEnsureRecharge()
    {
        // When the player confirms, the checks run in order. If the VIP limit is already reached,
        // VIP 15 or above gets a limit-full alert and lower levels a recharge alert. Next, fewer
        // than 100 diamonds gets a not-enough alert. Only then is 21006 sent. For example, with a
        // limit of 2 and 2 already bought, no request is sent.
        Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("PVP_buy_challenge_time_notice", BUYNEEDDIAMOND.ToString(), 5.ToString()), () =>
        {
            if (pvp_player_down.buy_pvp_time >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times)
            {
                if (PlayerManager.me.playerVipLevel >= 15)
                {
                    Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("PVP_charge_level_full"), null, null);
                    return;
                }
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_more_pvp_time"));
            }
            else if (PlayerManager.me.playerDiamond < BUYNEEDDIAMOND)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);

            }
            else
            {
                ProtocolManager.instance.SendMessage(21006, null);
            }
        }, null);
       
    }

    public void GetPVPRankInfo()
    {
        ProtocolManager.instance.SendMessage(21007);
    }

    public void GetPVPRecordInfo()
    {
        ProtocolManager.instance.SendMessage(24000);
    }
    private void _OnOtherPlayerInfoUpdate()
    {
        SendNotification("UPDATE_PVP_PLAYERINFO_PANEL");
    }

    public void RequestPVPRecord(long id)
    {
        ProtocolManager.instance.SendMessage(24001, new Request_fight_dataUp
        {
            fight_data_id = id
        });
    }

    public void ShareWorldPVPRecord(long id)
    {//@description=分享文本

        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp
        {
            type = 2,
            subtype = 2,
            content = OTManager.Get("share_guild"),
            name = get_Fight_RecordDown[index].player_name,
            level = get_Fight_RecordDown[index].player_level,
            icon = get_Fight_RecordDown[index].player_icon,
            fightId = id,
            isWin = get_Fight_RecordDown[index].win_or_lose == 1 ? true : false,
        });

    }
    public void ShareGuildPVPRecord(long id)
    {//@description=分享文本
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp
        {
            type = 1,
            subtype = 2,
            content = OTManager.Get("share_guild"),
            name = get_Fight_RecordDown[index].player_name,
            level = get_Fight_RecordDown[index].player_level,
            icon = get_Fight_RecordDown[index].player_icon,
            fightId = id,
            isWin = get_Fight_RecordDown[index].win_or_lose == 1 ? true : false,
        });
    }

    public void ResetPVP()
    {

        //@description=花费%v1钻石可以重置Pvp挑战时间，是否确认？
        Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("PVP_reset_pvp_time", RESETNEEDDIAMOND.ToString()), () =>
        {
            if(PlayerManager.me.playerDiamond < RESETNEEDDIAMOND)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            }
            else
                ProtocolManager.instance.SendMessage(22004, null);
        }, null);

    }
    #endregion
}
