/*
 * Main PVP arena screen. _Init wires the buttons, may trigger the set-team tutorial, binds the
 * hero preview camera and pushes a town UI state that _Dispose pops again. _Inited then sends
 * UPDATE_PVP_PANEL. UpdatePVPPanelInfo reads the saved defence team and PVPProxy.pvp_player_down
 * to show team power, the front hero's animation, remaining tries, rank, cooldown and the sorted
 * opponent list. The TimeCount coroutine counts the cooldown down once per second. _calculateTime
 * and _timeCountFunRunTimes guard it so only one copy runs: OnEnable restarts it, while OnDisable
 * and _Dispose stop it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Module;
using Protocol;
using Data;
using NetProtocol;

public class PVPPanel : Panel
{
    #region  private reference
    private Layout_PVPPanel _mLayout;

    private Layout_PVPPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UIButton btnWebClose { get { return _layout.btnWebClose; } }
    public UIButton btnClose { get { return _layout.btnClose; } }

    public UIButton btnPVPRank { get { return _layout.btnPVPRank; } }
    public UIButton btnReward { get { return _layout.btnReward; } }
    public UIButton btnChange { get { return _layout.btnChange; } }
    public UIButton btnFightRecord { get { return _layout.btnFightRecord; } }
    public UIButton btnRecharge { get { return _layout.btnRecharge; } }
    public UIButton btnPVPFight { get { return _layout.btnPVPFight; } }
    public UIButton btnResetPVP { get { return _layout.btnResetPVP; } }
    public UIButton btnBuyPVPCount { get { return _layout.btnBuyPVPCount; } }
    public UISprite btnShow { get { return _layout.btnShow; } }

    public UILabel txtPvPRemainTime { get { return _layout.txtPvPRemainTime; } }
    public UILabel txtMyPVPRank { get { return _layout.txtMyPVPRank; } }
    public UILabel txtMyPower { get { return _layout.txtMyPower; } }
    public UILabel txtTimeCount { get { return _layout.txtTimeCount; } }
    public UITexture imgFirstHero { get { return _layout.imgFirstHero; } }
    public GameObject objTime { get { return _layout.objTime; } }

    public Phalanx phalanx { get { return _layout.phalanx; } }

    public float xOffset { get { return _layout.xOffset; } }

    private Vector3 _secondPlayerTempPos = Vector3.zero;
    #endregion

    /// <summary>
    /// Cooldown length in seconds: 10 * 60 = 600.
    /// </summary>
    private const long SECONDOFMINUTE = 10 * 60;
    /// <summary>
    /// Seconds of cooldown still to run. UpdatePVPPanelInfo sets it and TimeCount decrements it.
    /// </summary>
    private long _timeLeft = 0;
    /// <summary>
    /// Renders the front team hero into a texture that imgFirstHero displays. It is bound in _Init.
    /// </summary>
    private HeroAnimationCamera _heroWatcher;
    protected override void _PreStart()
    {
        txtMyPVPRank.text = string.Empty;
    }
    protected void OnEnable()
    {
        base.OnEnable();
        // The countdown is restarted when the panel becomes active again with cooldown left. The
        // run counter prevents a second copy if one is still running.
        if (_timeLeft > 0)
        {
            _calculateTime = true;
            if (_timeCountFunRunTimes < 1)
            {
                StartCoroutine(TimeCount());
            }
        }
    }
    protected override void _Init()
    {
        // Stays hidden until UpdatePVPPanelInfo finds a running cooldown.
        objTime.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnClose as Component).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnPVPRank as Component).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(btnReward as Component).onClick += _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(btnChange as Component).onClick += _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(btnFightRecord as Component).onClick += _OnClickBtnFightRecord;
        Pool.GetComponent<UIEventListener>(btnRecharge as Component).onClick += _OnClickBtnRecharge;
        Pool.GetComponent<UIEventListener>(btnPVPFight as Component).onClick += _OnPVPFightClick;
        Pool.GetComponent<UIEventListener>(btnResetPVP as Component).onClick += _OnPVPReset;
        Pool.GetComponent<UIEventListener>(btnBuyPVPCount as Component).onClick += _OnClickBuyPVPCount;
        Pool.GetComponent<UIEventListener>(imgFirstHero as Component).onClick += _OnHeroClick;

        // The web close button may be absent from the layout, hence the null check; the regular
        // close button is always shown.
        if (btnWebClose != null)
        {
            btnWebClose.gameObject.SetActive(false);
        }

        btnClose.gameObject.SetActive(true);

        // 在第一波剧情中，让玩家设置队伍
        if (!GuideModule.IsToturialPassed(ToturialType.FIRST_SETPVPTEAM))
        {
            Log.Debug("IsToturialPassed*******Set_PVP_Team" + HeroManager.instance.GetTeamHeroIDs(2).Count);
            // The tutorial fires only if the player has reached the PVP unlock level and team 2
            // still has no heroes.
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showPvPLevel && HeroManager.instance.GetTeamHeroIDs(2).Count == 0)
            {
                Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.FIRST_SETPVPTEAM, 2 });
            }
        }

        // Uses the same empty-team check as the challenge button, so the warning also appears as
        // soon as the panel opens.
        if (HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0).Count == 0)
        {
            Hint.Show(Basic.Managers.OTManager.Get("PVP_no_pvp_defend_team"));
        }
        // Takes the HeroAnimationCamera from the child named HeroAnimation under imgFirstHero.
        // UpdatePVPPanelInfo and _OnHeroClick depend on it.
        _heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(imgFirstHero.gameObject, "HeroAnimation").gameObject);

        // Paired with the POP_TOWNUI_STATE in _Dispose, which keeps pushes and pops of the town UI
        // state balanced.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose as Component).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnPVPRank as Component).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(btnReward as Component).onClick -= _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(btnChange as Component).onClick -= _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(btnFightRecord as Component).onClick -= _OnClickBtnFightRecord;
        Pool.GetComponent<UIEventListener>(btnRecharge as Component).onClick -= _OnClickBtnRecharge;
        Pool.GetComponent<UIEventListener>(btnPVPFight as Component).onClick -= _OnPVPFightClick;
        Pool.GetComponent<UIEventListener>(btnResetPVP as Component).onClick -= _OnPVPReset;
        Pool.GetComponent<UIEventListener>(btnBuyPVPCount as Component).onClick -= _OnClickBuyPVPCount;
        Pool.GetComponent<UIEventListener>(imgFirstHero as Component).onClick -= _OnHeroClick;
        // Ends the countdown loop and clears its run counter, so a later refresh can start a fresh
        // coroutine.
        _calculateTime = false;
        _timeCountFunRunTimes = 0;
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    void _OnHeroClick(GameObject go)
    {
        // Clicks are blocked while an animation plays. The value PlayRandAnimation returns is used
        // as the delay in seconds before _SetAnimationClickEnable turns them back on.
        imgFirstHero.collider.enabled = false;
        Invoke("_SetAnimationClickEnable", _heroWatcher.PlayRandAnimation());
    }
    void _SetAnimationClickEnable()
    {
        imgFirstHero.collider.enabled = true;
    }
    protected override void _Inited()
    {
        Log.Debug("------------------------------------------PVP _Inited ---");
        base._Inited();
        Facade.Instance.SendNotification("UPDATE_PVP_PANEL");
    }
    #region  OnClick
    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_PVP_PANEL");
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Sports);
    }

    void _OnClickBtnRank(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.GetPVPRankInfo();
        Facade.Instance.SendNotification("SHOW_PVP_RANK_PANEL");
    }

    void _OnClickBtnReward(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_PVP_REWARD_PANEL");
    }

    void _OnClickBtnChange(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("UPDATE_PVP_PANEL");
    }

    void _OnClickBtnFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
        // Clears the operate flag and hides btnShow, which UpdatePVPPanelInfo shows only while
        // isOperate is true.
        PVPManager.instance.isOperate = false;
        btnShow.gameObject.SetActive(false);
        Facade.Instance.SendNotification("SHOW_PVP_FIGHT_RECORD_PANEL");
    }

    void _OnClickBtnRecharge(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.JJC_TICKET);
    }

    void _OnPVPFightClick(GameObject go)
    {
        Audio.PlayClickOk();
        // Opens the formation module with type 2. Its confirm and cancel callbacks both just send
        // UPADAE_PVP_PANEL.
        Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(FormationModule),
                                                new MutualFormation
                                                {
                                                    type = 2,
                                                    onConfirm = _OnClickFormationPanelFight,
                                                    onCancel = _OnClickFormationPanelClose
                                                });
    }
    public void _OnClickFormationPanelClose()
    {
        Facade.Instance.SendNotification("UPADAE_PVP_PANEL");
    }
    public void _OnClickFormationPanelFight()
    {
        Facade.Instance.SendNotification("UPADAE_PVP_PANEL");
    }
    void _OnPVPReset(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("RESET_PVP_DATA");
    }

    void _OnClickBuyPVPCount(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("PVP_TIME_RECHARGE");
    }
    #endregion

    public void UpdatePVPPanelInfo()
    {
        // btnShow's visibility follows PVPManager.isOperate.
        if (PVPManager.instance.isOperate)
        {
            btnShow.gameObject.SetActive(true);
        }
        else
        {
            btnShow.gameObject.SetActive(false);
        }

        // The saved team is read once here for the count and read again below for ordering.
        int heroCount = HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0).Count;

        if (heroCount > 0)
        {
            int power = 0;
            List<int> petIDs = HeroManager.instance.GetTeamIDsFromPlayerPrefs(2, 0);
            System.Converter<int, HeroData> heroConvert = (item) =>
            {
                return HeroManager.instance.GetHeroByPetid(item);
            };
            Comparison<HeroData> heroSort = (HeroData a, HeroData b) =>
            {
                return a.queue.CompareTo(b.queue);
            };
            System.Converter<HeroData, int> idConvert = (item) =>
            {
                return item.tplID;
            };
            // The pet ids become HeroData, are sorted by queue in ascending order, then are mapped
            // to tplID. For example, heroes with queue 2, 0 and 1 come out in queue order 0, 1, 2,
            // and petIDs[0] becomes the front hero.
            List<HeroData> heroSorted = petIDs.ConvertAll<HeroData>(heroConvert);
            heroSorted.Sort(heroSort);
            petIDs = heroSorted.ConvertAll<int>(idConvert);
            // ConvertAll keeps the length, so the sorted list still has heroCount entries.
            for (int i = 0; i < heroCount; i++)
            {
                power += HeroManager.instance.GetHeroByPetid(petIDs[i]).power;
            }
            txtMyPower.text = power.ToString();
            imgFirstHero.gameObject.SetActive(true);
            imgFirstHero.mainTexture = _heroWatcher.heroCamera.targetTexture;
            // The animated hero is rebuilt only when the front hero changes, so a plain refresh
            // keeps the current model.
            if (_heroWatcher.GetCurrentHeroId() != petIDs[0])
                _heroWatcher.CreateAnimationHero(petIDs[0]);
        }
        else
        {
            txtMyPower.text = "0";
        }
        // Everything below needs the server reply. Until it arrives, the labels keep their earlier
        // values; the rank label starts empty from _PreStart.
        if (proxy.pvp_player_down != null)
        {
            txtPvPRemainTime.text = proxy.pvp_player_down.pvp_times.ToString() + "/" + proxy.pvp_player_down.pvp_max_time;

            txtMyPVPRank.text = proxy.pvp_player_down.pvp_rank.ToString();

            // Cooldown left is 600 minus the interval since pvp_internal_time. For example, an
            // interval of 150 leaves 450, and an interval of 600 or more leaves zero or less,
            // meaning no cooldown.
            _timeLeft = SECONDOFMINUTE - TimeManager.instance.GetTimeInterval(proxy.pvp_player_down.pvp_internal_time);
            // Three states are checked in this order: no tries left, cooldown running, or ready.
            // The no-tries case wins even if a cooldown is also pending.
            if (proxy.pvp_player_down.pvp_times == 0)
            {
                btnChange.gameObject.SetActive(false);
                objTime.SetActive(false);
                // The buy button appears only when the player's VIP row allows buying and the
                // number already bought is below that limit. The VIP level is used directly as the
                // index into vipTplItems.
                if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times > 0
                      && proxy.pvp_player_down.buy_pvp_time < TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times)
                {
                    btnBuyPVPCount.gameObject.SetActive(true);
                }
            }
            else if (_timeLeft > 0)
            {
                btnChange.gameObject.SetActive(false);
                objTime.SetActive(true);
                btnBuyPVPCount.gameObject.SetActive(false);
                if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].can_cancel_pvp_cd_time == 1)
                {
                    btnResetPVP.gameObject.SetActive(true);
                }
                // StartCoroutine cannot run on an inactive object, so for an inactive panel
                // OnEnable starts the countdown later.
                if (gameObject.activeSelf)
                {
                    _calculateTime = true;
                    if (_timeCountFunRunTimes < 1)
                    {
                        StartCoroutine(TimeCount());
                    }
                }
            }
            else
            {
                objTime.SetActive(false);
                btnResetPVP.gameObject.SetActive(false);
                btnChange.gameObject.SetActive(true);
            }
            int pvpPlayerListCount = proxy.pvp_player_down.pvp_fight_players.Length;

            // phalanx.items must end up with at least pvpPlayerListCount entries for the fill loop
            // below.
            phalanx.Reset(pvpPlayerListCount, 1, pvpPlayerListCount);
            if (pvpPlayerListCount > 0)
            {
                Comparison<Player_list_hero> playerSort = (Player_list_hero p1, Player_list_hero p2) =>
                {
                    return p1.rank.CompareTo(p2.rank);
                };
                Player_list_hero[] pvpPlayerList = proxy.pvp_player_down.pvp_fight_players;
                // Sorts the proxy's own array in place by rank in ascending order, so the stored
                // data is reordered too; for example, ranks 12, 3 and 7 are shown as 3, 7, 12.
                Array.Sort(pvpPlayerList, playerSort);
                for (int i = 0; i < pvpPlayerListCount; i++)
                {
                    Pool.GetComponent<PVPPlayerInfoItem>(phalanx.items[i]).UpdatePVPPlayerInfo(pvpPlayerList[i]);
                }
            }
        }
    }
    private bool _calculateTime = false;
    private int _timeCountFunRunTimes = 0;
    /// <summary>
    /// Runs while _calculateTime is set. Each pass waits one second, decrements _timeLeft and shows
    /// the formatted time. When _timeLeft reaches zero, it hides the timer and reset button, shows
    /// btnChange and ends the loop. The counter is raised on entry and lowered on a normal exit.
    /// </summary>
    System.Collections.IEnumerator TimeCount()
    {
        _timeCountFunRunTimes++;
        while (_calculateTime)
        {
            if (_timeLeft > 0)
            {
                yield return new WaitForSeconds(1.0f);
                // The decrement comes after the wait, so the label first changes one second after
                // the coroutine starts.
                _timeLeft--;
                txtTimeCount.text = TimeManager.instance.ChangeTime(_timeLeft);
                txtTimeCount.gameObject.SetActive(true);
            }
            else
            {
                txtTimeCount.gameObject.SetActive(false);
                btnChange.gameObject.SetActive(true);
                btnResetPVP.gameObject.SetActive(false);
                objTime.SetActive(false);
                _calculateTime = false;
            }

        }
        _timeCountFunRunTimes--;
    }

    /// <summary>
    /// Refreshes only the tries label and swaps the buy button for btnChange. The cooldown and the
    /// opponent list are left as they were.
    /// </summary>
    public void UpdatePVPTimes()
    {
        txtPvPRemainTime.text = proxy.pvp_player_down.pvp_times.ToString() + "/" + proxy.pvp_player_down.pvp_max_time;
        btnBuyPVPCount.gameObject.SetActive(false);
        btnChange.gameObject.SetActive(true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected void OnDisable()
    {
        base.OnDisable();

        _calculateTime = false;
        // A coroutine stopped by deactivation never reaches its own decrement, so the counter is
        // zeroed here to let OnEnable start a new one.
        _timeCountFunRunTimes = 0;
    }
}
