/*
 * Drives the main hall screen: it shows or hides the building buttons and their indicator badges
 * and routes taps on them to the panels they open. OnEnable subscribes to touch, network-protocol
 * and manager events, refreshes every badge once from current data, and starts the `_Start`
 * coroutine; `_Dispose` undoes all of that. The coroutine ticks once a second, counting down the
 * activity timer set by `_OnUpdateActivityChapter` and polling guild-fight info, whose replies set
 * the next poll delay. Taps are checked against level thresholds from PlayerManager before PureMVC
 * notifications hide the right bar and open the matching panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Util;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Config;
using Basic;
using JsonFx.Json;
using PureMVC.Patterns;

public class HollUI : MonoBehaviour
{
    /// <summary>
    /// Cached layout component, fetched on first use so the button and object properties below can
    /// be read before or after Awake.
    /// </summary>
    private Layout_HollUI _mLayout;
    private Layout_HollUI _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HollUI>();
            }
            return _mLayout;
        }
    }
    public BtnSet btnPVP
    {
        get { return _layout.btnPVP; }
    }
    public BtnSet btnshop
    {
        get { return _layout.btnshop; }
    }
    public BtnSet btnGuild
    {
        get { return _layout.btnGuild; }
    }
    public BtnSet btnBattle
    {
        get { return _layout.btnBattle; }
    }
    public BtnSet btnLottery
    {
        get { return _layout.btnLottery; }
    }
    public BtnSet btnExpedition
    {
        get { return _layout.btnExpedition; }
    }
    public BtnSet btnHideShop
    {
        get { return _layout.btnHideShop; }
    }
    public BtnSet btnActivityBattle
    {
        get { return _layout.btnActivityBattle; }
    }
    public BtnSet btnEnchant
    {
        get { return _layout.btnEnchant; }
    }
    public GameObject goGuildFightFlag
    {
        get { return _layout.goGuildFightFlag; }
    }
    public GameObject goPvpShow
    {
        get { return _layout.goPvpShow; }
    }
    public GameObject goRewardShow
    {
        get { return _layout.goRewardShow; }
    }
    public GameObject goActivityShow
    {
        get { return _layout.goActivityShow; }
    }
    public GameObject goGuildAppliersShow
    {
        get { return _layout.goGuildAppliersShow; }
    }
    public Vector3 afterOpenGuildCameraPos
    {
        get { return _layout.afterOpenGuildCameraPos; }
    }
    public Vector3 beforeOpenGuildCameraPos
    {
        get { return _layout.beforeOpenGuildCameraPos; }
    }
    /// <summary>
    /// Compared against `_timeEnd`; when this many activity chapters are closed today or used up,
    /// the activity badge stays hidden.
    /// </summary>
    private const int ACTIVITY_CHAPTERS_COUNT = 5;
    /// <summary>
    /// Sentinel for "no open activity found yet"; any real `remain_time` at or below it replaces it
    /// in `_OnUpdateActivityChapter`.
    /// </summary>
    private const int MAX_ACTIVITY_INTERVAL = 1000000;
    /// <summary>
    /// Seconds left until an activity can be entered; `_Start` takes one off per one-second tick
    /// while `_canCountDown` is set.
    /// </summary>
    private int _activityRemainTime = MAX_ACTIVITY_INTERVAL;
    private bool _canEnterActivity;
    /// <summary>
    /// Count of activity chapters found closed today or out of tries in the last
    /// `_OnUpdateActivityChapter` pass.
    /// </summary>
    private int _timeEnd;
    private List<BookChapter> _book;
    private bool _canCountDown;
    /// <summary>
    /// Not reset in OnEnable, so the camera is placed only on the first UPDATE_PLAYER event in this
    /// component's lifetime.
    /// </summary>
    private bool _isFirstLogin = true;
    private List<BtnSet> _allBuilding;
    private bool _isGuildFightStarted;
    /// <summary>
    /// Ticks left before the next Guild_fight_infoUp request; server replies set it, and it is
    /// forced to 0 without a guild so joining one triggers a request on the very next tick (0 drops
    /// to -1).
    /// </summary>
    private long _guildSeconds;

    private GameObject btnBlackShop;
    private GameObject imgBlackShop;
    private GameObject btnInterstellarLottery;
    private GameObject imgInterstellarLottery;

    
    /// <summary>
    /// Each lookup assumes the named child exists, since `.gameObject` is read straight off the
    /// result.
    /// </summary>
    void Awake()
    {
        if (null == btnBlackShop)
        {
            btnBlackShop = UIUtil.GetChildByName<Transform>(gameObject, "BlackShopSprite", true ).gameObject;
        }
        if( null == imgBlackShop)
        {
            imgBlackShop = UIUtil.GetChildByName<Transform>( gameObject, "BlackShopChild", true ).gameObject;
        }

        if (null == btnInterstellarLottery)
        {
            btnInterstellarLottery = UIUtil.GetChildByName<Transform>(gameObject, "InterstellarShopSprite", true).gameObject;
        }
        if (null == imgInterstellarLottery)
        {
            imgInterstellarLottery = UIUtil.GetChildByName<Transform>(gameObject, "InterstellarChild", true).gameObject;
        }
    }

    void OnEnable()
    {
        // In simulator mode nothing is subscribed and the coroutine never starts, so the hall
        // stays static.
        if (GameConfig.ISSIMULATOR)
        {
            return;
        }

        _allBuilding = new List<BtnSet>();
        _UpdateSuperShop( ShopCommodity.ShopType.MAGIC, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.MAGIC ) );
        _UpdateSuperShop( ShopCommodity.ShopType.BLACK, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.BLACK ) );
        _UpdateSuperShop( ShopCommodity.ShopType.POINTS, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.POINTS ) );
        _allBuilding.Add(btnPVP);
        _allBuilding.Add(btnshop);
        _allBuilding.Add(btnGuild);
        _allBuilding.Add(btnBattle);
        _allBuilding.Add(btnLottery);
        _allBuilding.Add(btnExpedition);
        _allBuilding.Add(btnHideShop);
        _allBuilding.Add(btnActivityBattle);
        _allBuilding.Add(btnEnchant);
        // Touch, protocol and manager handlers added here must match the removals in `_Dispose`
        // one for one, or handlers outlive the object.
        TouchWatcher.onClickTargetHandler += TouchWatcher_onTouchTargetHandler;
        TouchWatcher.onMouseDownTargetHandler += TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp += TouchWatcher_onMouseUpHandler;

        ProtocolManager.AddListener<PtAction<UpdatePlayerDate_L>>((int)ProtocolType.UpdatePlayerDate_L,
            _OnUpdatePlayerLongDate);
        ProtocolManager.AddListener<PtAction<RequestShopTime>>(
            (int) ProtocolType.RequestShopTime, _OnGetMysteryShopTime);
        ProtocolManager.AddListener<PtAction<Guild_fight_infoDown>>((int)ProtocolType.Guild_fight_infoDown, _OnGuildFightInfo);

        EventManager.instance.AddEventListener<Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdate);
        EventManager.instance.AddEventListener<Action>(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        EventManager.instance.AddEventListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCameraPos);

        // Started by name so the string-based StopCoroutine in `_Dispose` can stop it; a coroutine
        // started from an IEnumerator would not be stopped that way.
        StartCoroutine("_Start");
        // Runs each refresh once right away so badges match current data without waiting for the
        // first event.
        _OnMailUpdate();

        _OnUpdateActivityChapter();
        _OnGuildAppliersNumUpdated();

    }

    /// <summary>
    /// `_Dispose` runs from both OnDestroy and OnDisable; the null check on `_allBuilding` lets a
    /// second call skip the list.
    /// </summary>
    void OnDestroy()
    {
        _Dispose();
    }

    void OnDisable()
    {
        _Dispose();
        
        // Called after listeners are removed, so assets the hall no longer references can be freed
        // while it is hidden.
        Resources.UnloadUnusedAssets();
    }

    private void _Dispose()
    {
        TouchWatcher.onClickTargetHandler -= TouchWatcher_onTouchTargetHandler;
        TouchWatcher.onMouseDownTargetHandler -= TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp -= TouchWatcher_onMouseUpHandler;

        ProtocolManager.RemoveListener<PtAction<UpdatePlayerDate_L>>((int)ProtocolType.UpdatePlayerDate_L,
          _OnUpdatePlayerLongDate);
        ProtocolManager.RemoveListener<PtAction<RequestShopTime>>(
            (int)ProtocolType.RequestShopTime, _OnGetMysteryShopTime);

        EventManager.instance.RemoveEventListener<Action>(MailManager.instance, "UPDATE_MAILS", _OnMailUpdate);
        EventManager.instance.RemoveEventListener<Action>(BookManager.instance, "UPDATE_ACTIVITY_TIME_DATA", _OnUpdateActivityChapter);
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "GUILD_APPLIER_NUM_UPDATED", _OnGuildAppliersNumUpdated);
        EventManager.instance.RemoveEventListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCameraPos);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_infoDown>>((int)ProtocolType.Guild_fight_infoDown, _OnGuildFightInfo);

        if (_allBuilding != null)
        {
            _allBuilding.Clear();
            _allBuilding = null;
        }
        
        StopCoroutine("_Start");
    }

    private void _UpdateCameraPos()
    {
        if (_isFirstLogin)
        {
            _isFirstLogin = false;
            // At or above the guild unlock level the camera uses the post-guild position; it is
            // also written into the CITY_BACKGROUND camera entry so CameraControl keeps that spot.
            // That entry must exist, since List.Find returns null otherwise.
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildLevel)
            {
                Camera.main.transform.position = afterOpenGuildCameraPos;
                CameraControl.instance.cameraData
                    .Find(item => item.type == CameraData.Type.CITY_BACKGROUND)
                    .position = afterOpenGuildCameraPos;
            }
            else
            {
                Camera.main.transform.position = beforeOpenGuildCameraPos;
                CameraControl.instance.cameraData
                    .Find(item => item.type == CameraData.Type.CITY_BACKGROUND)
                    .position = beforeOpenGuildCameraPos;
            }
        }
    }

    private IEnumerator _Start()
    {
        // One pass per second; `_activityRemainTime` and `_guildSeconds` are therefore counted in
        // seconds.
        while (true)
        {
            if (!_canEnterActivity)
            {
                // When the countdown reaches 0 the activity turns enterable and stays so until
                // `_OnUpdateActivityChapter` recomputes it.
                if (_activityRemainTime == 0)
                {
                    _canEnterActivity = true;
                    _canCountDown = false;
                }
                else if (_activityRemainTime > 0 && _canCountDown)
                {
                    _activityRemainTime--;
                }
            }

            goActivityShow.SetActive(_canEnterActivity);
            // The reward badge shows if either the economy or the primary lottery draw is free.
            goRewardShow.SetActive(
                LotteryGoodsManager.Instance.IsFree(LotteryType.ECONOMY)
                ||
                LotteryGoodsManager.Instance.IsFree(LotteryType.PRIMARY));
            goPvpShow.SetActive(PVPManager.instance.isOperate);
            if (GuildManager.instance.isHaveGuild)
            {
                _guildSeconds--;
                // Example: a reply with endTime 90 gives 90 ticks of waiting; after that, requests
                // repeat every 30 ticks until a reply sets a new delay.
                if (_guildSeconds <= 0)
                {
                    Debug.Log("_GuildSeconds:" + _guildSeconds);
                    _guildSeconds = 30;
                    ProtocolManager.instance.SendMessage((int)ProtocolType.Guild_fight_infoUp, new Guild_fight_infoUp());
                }
                // The flag is toggled only when its state differs, so SetActive is not called
                // every second.
                if (_isGuildFightStarted && !goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(true);
                }
                else if (!_isGuildFightStarted && goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(false);
                }
            }
            else
            {
                if (goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(false);
                }
                if (_guildSeconds != 0)
                {
                    _guildSeconds = 0;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Maps the fight state to whether the fight flag shows and how many seconds to wait before
    /// polling again. NOT_STARTED and END wait for `fightStartTime`, the other known states for
    /// `endTime`, and an unknown type leaves both values as they were.
    /// </summary>
    private void _OnGuildFightInfo(int errCode, Guild_fight_infoDown down)
    {
        switch ((GuildManager.GuildFightType)down.type)
        {
            case GuildManager.GuildFightType.GUILD_FIGHT_TYPE_NOT_STARTED:
                _isGuildFightStarted = false;
                _guildSeconds = down.fightStartTime;
                break;
            case GuildManager.GuildFightType.GUILD_FIGHT_TYPE_NO_OPP:
                _isGuildFightStarted = false;
                _guildSeconds = down.endTime;
                break;
            case GuildManager.GuildFightType.GUILD_TYPE_HAVE_OPP:
                _isGuildFightStarted = true;
                _guildSeconds = down.endTime;
                break;
            case GuildManager.GuildFightType.GUILD_TYPE_END:
                _isGuildFightStarted = false;
                _guildSeconds = down.fightStartTime;
                break;
            case GuildManager.GuildFightType.GUILD_TYPE_TODAY_CREATE:
                _isGuildFightStarted = false;
                _guildSeconds = down.endTime;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Recomputes whether the activity badge shows now, later via countdown, or not at all. Each
    /// activity data entry whose chapter is closed today or whose `times` reached the first turn's
    /// `maxTimes` counts toward `_timeEnd`. The smallest `remain_time` among the rest is kept.
    /// Example: open entries with 120 and 45 leave `_activityRemainTime` at 45 with countdown on,
    /// so the badge appears 45 ticks later.
    /// </summary>
    private void _OnUpdateActivityChapter()
    {
        _timeEnd = 0;
        _activityRemainTime = MAX_ACTIVITY_INTERVAL;
        _book = BookManager.instance.chapter.FindAll((item) =>
        {
            return item.type == DotaType.Activity;
        });
        // Below the activity unlock level the badge never shows and no countdown runs.
        if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
        {
            _canEnterActivity = false;
            _canCountDown = false;
        }
        else
        {
            if (BookManager.instance.activityLevelData.Count != 0)
            {
                foreach (Get_copy_active_dataDown a in BookManager.instance.activityLevelData.Values)
                {
                    Get_copy_active_dataDown down = a;

                    BookChapter b = _book.Find((item) => { return (int)item.chapter.activityType == down.type_id; });

                    if (b == null)
                    {
                        // Entries with no matching activity chapter are skipped without counting
                        // as closed.
                        continue;
                    }

                    if (!b.chapter.openDay.Contains((Week)BookManager.instance.today))
                    {
                        _timeEnd++;
                        continue;
                    }
                    else
                    {
                        if (down.times >= _book.Find((item) => { return (int)item.chapter.activityType == down.type_id; }).chapter.turns[0].maxTimes)
                        {
                            _timeEnd++;
                            continue;
                        }
                        else
                        {
                            if (down.remain_time <= _activityRemainTime)
                            {
                                _activityRemainTime = down.remain_time;
                            }
                        }
                    }
                }
            }


            if (_timeEnd == ACTIVITY_CHAPTERS_COUNT)
            {
                _canEnterActivity = false;
                _canCountDown = false;
            }
            else
            {
                // Still at the sentinel means no open activity was found, including when
                // `activityLevelData` is empty, so the badge stays hidden.
                if (_activityRemainTime == MAX_ACTIVITY_INTERVAL)
                {
                    _canEnterActivity = false;
                    _canCountDown = false;
                }
                else if (_activityRemainTime == 0)
                {
                    _canEnterActivity = true;
                    _canCountDown = false;
                }
                else
                {
                    _canEnterActivity = false;
                    _canCountDown = true;
                }
            }
        }

        
    }

    private void _OnGuildAppliersNumUpdated()
    {
        // The applier badge shows only while at least one guild application is pending.
        if (GuildManager.instance.appliersNum > 0)
        {
            goGuildAppliersShow.SetActive(true);
        }
        else
        {
            goGuildAppliersShow.SetActive(false);
        }
    }

    private void _OnMailUpdate()
    {
    }
    private void _OnGetMysteryShopTime(int errCode, RequestShopTime down = null)
    {
        if (errCode == 0)
        {
            _UpdateSuperShop( ShopCommodity.ShopType.MAGIC, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.MAGIC ) );
            _UpdateSuperShop( ShopCommodity.ShopType.BLACK, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.BLACK ) );
            _UpdateSuperShop( ShopCommodity.ShopType.POINTS, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.POINTS ) );
        }
    }

    private void _OnUpdatePlayerLongDate(int errCode, UpdatePlayerDate_L down = null)
    {
        if (errCode == 0)
        {
            _UpdateSuperShop( ShopCommodity.ShopType.MAGIC, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.MAGIC ) );
            _UpdateSuperShop( ShopCommodity.ShopType.BLACK, MysteryShopTimeManager.Instance.ShowTime( ShopCommodity.ShopType.BLACK ) );
        }
    }

    /// <summary>
    /// Only MAGIC changes visibility; BLACK and POINTS leave the buttons as they are. The hidden
    /// shop shows when the player reaches `showShopLevel` and either meets the VIP threshold or the
    /// interval since `shopTime` is at most 60*60. Example: VIP below threshold with a gap of 1800
    /// shows it; a gap of 4000 hides it.
    /// </summary>
    private void _UpdateSuperShop(ShopCommodity.ShopType shopType, int shopTime)
    {
        int LOGIN_TIME_GAP = (int)(TimeManager.instance.GetTimeInterval(shopTime));
        switch (shopType)
        {
            case ShopCommodity.ShopType.MAGIC:
                if (((PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel) 
                    || (LOGIN_TIME_GAP <= 60 * 60))
                    && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
                {
                    this.btnHideShop.goBtn.SetActive(true);
                    this.btnHideShop.goImg.SetActive(true);
                }
                else
                {
                    this.btnHideShop.goBtn.SetActive(false);
                    this.btnHideShop.goImg.SetActive(false);
                }
                break;
            case ShopCommodity.ShopType.BLACK:
                break;
            case ShopCommodity.ShopType.POINTS:
                return;
            default:
                break;
        }
    }

    private void TouchWatcher_onMouseDownTargetHandler(GameObject go)
    {
    }
    private void TouchWatcher_onMouseUpHandler()
    {
    }
    /// <summary>
    /// Branches are tested in order and the first match wins. The black shop, interstellar and
    /// prophesy targets are matched by object name rather than by reference. Gated buttons show the
    /// "town_open_limit" hint with the required level and stop there; battle, lottery and hidden
    /// shop have no level check here.
    /// </summary>
    private void TouchWatcher_onTouchTargetHandler(GameObject go)
    {
        if (go == btnPVP.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel) {
                Hint.Show(OTManager.Get("town_open_limit", new string[]{PlayerManager.instance.showPvPLevel.ToString()}));
                return;
            }
            _OnClickPVP();
        }
        else if (go == btnshop.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showShopLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showShopLevel.ToString() }));
                return;
            }
            _OnClickShop();
        }
        else if (go.name == "BlackShopSprite")
        {
            _OnClickBlackShop();
        }
        else if (go.name == "InterstellarShopSprite")
        {
            _onClickInterstellarLottery();
        }
        else if (go == btnGuild.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showGuildLevel.ToString() }));
                return;
            }
            _OnClickGuild();
            
        }
        else if (go == btnBattle.goBtn)
        {
            _OnClickBattleMap();
        }
        else if (go == btnLottery.goBtn)
        {
            _OnClickLottery();
        }
        else if (go == btnExpedition.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showExpeditionLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showExpeditionLevel.ToString()}));
                return;
            }
            _OnClickExpedition();
        }
        else if (go == btnHideShop.goBtn)
        {
            _OnClickHideShop();
        }
        else if (go == btnActivityBattle.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showActivityBattleLevel.ToString() }));
                return;
            }
            _OnClickActivityBattle();
        }
        else if (go == btnEnchant.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showEnchantingLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showEnchantingLevel.ToString() }));
                return;
            }
            _OnClickEnchant();
        }
        else if (go.name == "btnProphesy")
        {
            // Uses its own hint key and level threshold, and opens through a notification instead
            // of a click helper.
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
                Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION");
            else
                Hint.Show(OTManager.Get("prophesy_level_enter_limit", new string[]{PlayerManager.instance.showGuildExpeditionLevel.ToString()}));
        }
    }

    private void _onClickInterstellarLottery()
    {
        Audio.PlayClickOk();
        // The right bar is hidden before the panel notification is sent, the same order used by
        // every click helper below.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
    }

    private void _OnClickEnchant()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_ENCHANTING_PANEL");
    }

    private void _OnClickActivityBattle()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
    }

    private void _OnClickHideShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        // The shop type travels as the notification body, so one SHOW_SHOP handler serves the
        // normal, magic and black shops.
        Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.MAGIC);
    }

    private void _OnClickBlackShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.BLACK);
    }
    private void _OnClickPVP()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_PVP_PANEL");
    }

    private void _OnClickNoticeWar()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        // The announcement module is registered before its panel is asked to show.
        ModuleManager.instance.AddAdditionalModule(typeof(AnnouncementModule));
        Facade.Instance.SendNotification("SHOW_ANNOUNCEMENT_PANEL");
    }

    private void _OnClickShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.NORMAL );
    }

    private void _OnClickGuild()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");

        // Opens through ModuleManager instead of a notification, with no extra argument.
        ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
    }

    private void _OnClickBattleMap()
    {
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Audio.PlayClickOk();
        // The book module is entered before the battle panel is asked to show normal-type
        // chapters.
        BookModule.EnterIn(false);

        Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Normal);      
    }

    private void _OnClickLottery()
    {
        Audio.PlayClickOk();

        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("SHOW_LOTTERY");
    }

    private void _OnClickExpedition()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification( "HIDE_TOWNUI_RIGHT_BAR" );
        Facade.Instance.SendNotification( "SHOW_EXPEDITION_PANEL" );
    }
}
