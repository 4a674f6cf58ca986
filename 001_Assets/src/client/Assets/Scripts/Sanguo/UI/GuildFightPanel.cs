/*
 * Drives the guild fight screen and exposes the widgets of the `Layout_GuildFightPanel` on the
 * same object through pass-through properties. `_Init` wires the buttons, listens for the guild
 * manager's self-info event and sends message 30045 with status 1. `OnEnable` requests self info
 * and fight info for page 0, then starts a once-per-second coroutine that counts down the next
 * attack recovery. Fight data arriving through `GuildFightInfo` decides whether the fight has
 * started, sums enemy guild statistics and fills a lazily created pages child. The buff percentage
 * selects at most one of `buffEffects` to show, and closing the panel sends message 30045 again
 * with status left at its default.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;
using Object = UnityEngine.Object;
using Basic;

//新工会对战
public class GuildFightPanel : Panel
{ 
	Layout_GuildFightPanel _mLayout;
    
    /// <summary>
    /// Looked up with `GetComponent` on first access and cached; if no component is found it stays
    /// null and the lookup repeats on the next access, so every widget property below depends on
    /// this component being present.
    /// </summary>
    Layout_GuildFightPanel _layout
    {
        get 
        {
            if ( _mLayout == null ) {
                _mLayout = GetComponent<Layout_GuildFightPanel>();
            }
            return _mLayout;
        }
    }

    public UISprite dragPanel {
        get {
            return _layout.dragPanel;
        }
    }


    public float tolerance {
        get {
            return _layout.tolerance;
        }
    }

    public UICenterOnChild centerOnChild {
        get {
            return _layout.centerOnChild;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }
    public UIButton btnWebClose
    {
        get
        {
            return _layout.btnWebClose;
        }
    }

    public UILabel plunder
    {
        get
        {
            return _layout.plunder;
        }
    }
    public UILabel rank
    {
        get
        {
            return _layout.rank;
        }
    }
    public UILabel textPlayerName
    {
        get
        {
            return _layout.textPlayerName;
        }
    }
    public UILabel textAttackNum
    {
        get
        {
            return _layout.textAttackNum;
        }
    }
    public UILabel oneselfGuild
    {
        get
        {
            return _layout.oneselfGuild;
        }
    }
    public UILabel oneselfGuildRes
    {
        get
        {
            return _layout.oneselfGuildRes;
        }
    }
    public UILabel enemyGuildRes
    {
        get
        {
            return _layout.enemyGuildRes;
        }
    }
    //剩余攻击次数
    public UILabel offensiveTimes
    {
        get
        {
            return _layout.offensiveTimes;
        }
    }
    public UILabel endDistance
    {
        get
        {
            return _layout.endDistance;
        }
    }


    public UILabel labelBuff
    {
        get
        {
            return _layout.labelBuff;
        }
    }
    public UISprite spriteBuff
    {
        get
        {
            return _layout.spriteBuff;
        }
    }
        

    public UILabel labelLevel
    {
        get
        {
            return _layout.labelLevel;
        }
    }
    public UISprite labelIcon
    {
        get
        {
            return _layout.labelIcon;
        }
    }
    public UIButton rankBtn
    {
        get
        {
            return _layout.rankBtn;
        }
    }

    /// <summary>
    /// Found by child name in `_Init`; `_UpdateRefreshBtnStatus` dereferences the arrow objects, so
    /// it can only run after `_Init` has assigned them.
    /// </summary>
    GameObject _goGh;
    GameObject _btnLeft;
    GameObject _btnRight;

    GuildFightEnemyPage[] _pages;

    public UIButton fightStatisticsBtn
    {
        get
        {
            return _layout.fightStatisticsBtn;
        }
    }
    /// <summary>
    /// Created on the first started-fight data under `_goGh` and reused for every later update.
    /// </summary>
    private GuildFightPanelPages page;


    public UILabel vactorLabel
    {
        get
        {
            return _layout.vactorLabel;
        }
    }

    public GameObject goGuild
    {
        get
        {
            return _layout.goGuild;
        }
    }

    public GameObject goRevert
    {
        get
        {
            return _layout.goRevert;
        }
    }

    public GameObject goEditorFightTeam
    {
        get
        {
            return _layout.goEditorFightTeam;
        }
    }


    /// <summary>
    /// Set only through `UpdatePagesIndex`; the refresh button requests page `nowPageIndex + 1` as
    /// a byte, so index 1 requests page 2.
    /// </summary>
    private int _nowPageIndex;
    public int nowPageIndex
    {
        get 
        { 
            return _nowPageIndex; 
        }
        private set 
        {
            _nowPageIndex = value;
        }
    }

    private int _intendingPageIndex;
    public int intendingPageIndex
    {
        get
        {
            return _intendingPageIndex;
        }
        set
        {
            _intendingPageIndex = value;
        }
    }

    private Vector3 _lastClickPosition = new Vector3();
    public Vector3 lastClickPosition
    {
        get
        {
            return _lastClickPosition;
        }
        set
        {
            _lastClickPosition = value;
        }
    }

    /// <summary>
    /// Seconds left until the next attack is restored; seeded from `oneselfData.atkTime` in
    /// `OnUpdateOneselfInfo` and decremented once per tick by `_UpdateTime`.
    /// </summary>
    private int surplusAtkTime;

    /// <summary>
    /// Written by both `GuildFightInfo` overloads and read by `_UpdatePublicContent` to choose
    /// between the started and not-started layouts.
    /// </summary>
    private bool _isGuildFightStarted;

    /// <summary>
    /// Stays false until `_Opened`, so `_UpdateSelfBaseInfo` does nothing when the self-info event
    /// arrives before the panel has opened.
    /// </summary>
    private bool _isOpened;

    private GuildFightStatisticsPanel _statisticPanel;
    public GuildFightStatisticsPanel statisticPanel
    {
        get
        {
            return _statisticPanel;
        }
        set
        {
            _statisticPanel = value;
        }
    }



    public UIButton enemyGuildInfoBtn
    {
        get
        {
            return _layout.enemyGuildInfoBtn;
        }
    }

    public UIButton ruleBtn
    {
        get
        {
            return _layout.ruleBtn;
        }
    }

    public UIButton refreshBtn
    {
        get
        {
            return _layout.refreshBtn;
        }
    }

    private NetProtocol.Guild_fight_infoDown _enemyGuildData;


    /// <summary>
    /// Summary of the enemy guild, rebuilt in `GuildFightInfo(data)` and shown by the enemy guild
    /// info button.
    /// </summary>
    private string _enemyGuildOwnerName;
    private int _enemyGuildMemberNum;
    private int _enemyGuildPower;

    public List<GameObject> buffEffects
    {
        get
        {
            return _layout.buffEffects;
        }
    }


    /// <summary>
    /// Position in `buffEffects` of the currently shown effect, or -1 for none;
    /// `ActivateBuffEffects` and `DeActivateBuffEffects` toggle only this entry.
    /// </summary>
    private int _ActivatedBuffEffectsIndex = -1;

    /// <summary>
    /// Clears the labels and hides the buff sprite so stale values are not shown before data
    /// arrives.
    /// </summary>
    protected override void _PreStart()
    {
        plunder.text = String.Empty;
        offensiveTimes.text = String.Empty;
        endDistance.text = String.Empty;
        labelBuff.text = "0";
        labelLevel.text = String.Empty;
        _ActivatedBuffEffectsIndex = -1;
        spriteBuff.gameObject.SetActive(false);

    }

    /// <summary>
    /// Each listener added here has a matching removal in `_Dispose`, so a handler added here needs
    /// a removal there too; `goEditorFightTeam` is optional and only wired when present.
    /// </summary>
    protected override void _Init()
    {

        _goGh =  UIUtil.GetChildByName<Transform>(gameObject, "GH", true).gameObject;
        _btnLeft =  UIUtil.GetChildByName<Transform>(gameObject, "btnLeft", true).gameObject;
        _btnRight =  UIUtil.GetChildByName<Transform>(gameObject, "btnRight", true).gameObject;


        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick += OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick += OnFightStatisticsPanel;

        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick += _OnClickEnemyGuildInfoBtn;

        Pool.GetComponent<UIEventListener>(ruleBtn).onClick += _OnClickRuleBtn;

        Pool.GetComponent<UIEventListener>(refreshBtn).onClick += _OnClickRefresh;

        if (goEditorFightTeam != null)
        {
            Pool.GetComponent<UIEventListener>(goEditorFightTeam).onClick += _OnClickEditorFightTeam;
        }

        _UpdateRefreshBtnStatus();

        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);
        ProtocolManager.instance.SendMessage(30045, new NetProtocol.OpenGuildFightPanelStatusUp { status = 1 });

        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
    }


    /// <summary>
    /// The flag must be set before `_UpdateSelfBaseInfo`, which returns early while it is false.
    /// </summary>
    protected override void _Opened()
    {
        base._Opened();

        _isOpened = true;
        _UpdateSelfBaseInfo();
    }
    
    /// <summary>
    /// The coroutine is started by its name so that `StopCoroutine("_UpdateTime")` in `_Dispose`
    /// can stop it.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (byte)0);
        StartCoroutine("_UpdateTime");
    }

    public void UpdateStatisticsContent(NetProtocol.Guild_fight_statistics[] data)
    {
        if (_statisticPanel != null)
        {
            _statisticPanel.UpdateContent(data);
        }
    }

    public void HideAll()
    {
        if (_statisticPanel != null)
        {
            _statisticPanel.ToClosePanel();
        }
    }

    /// <summary>
    /// Also re-enables `_UpdateBuff` in `OnUpdateOneselfInfo`; while deactivated, the buff label
    /// and effect choice are not refreshed by incoming self info.
    /// </summary>
    public void ActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex, true);
        _isEffectAble = true;
    }

    public void DeActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex, false);
        _isEffectAble = false;
    }

    /// <summary>
    /// Indices outside the list, including the -1 meaning none, are ignored.
    /// </summary>
    private void _SetBuffEffectsStatus(int index, bool status)
    {
        if (index >=0 && index < buffEffects.Count)
        {
           buffEffects[index].SetActive(status);
        }
    }

    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick -= OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick -= OnFightStatisticsPanel;
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);

        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick -= _OnClickEnemyGuildInfoBtn;

        Pool.GetComponent<UIEventListener>(ruleBtn).onClick -= _OnClickRuleBtn;

        Pool.GetComponent<UIEventListener>(refreshBtn).onClick -= _OnClickRefresh;

        if (goEditorFightTeam != null)
        {
            Pool.GetComponent<UIEventListener>(goEditorFightTeam).onClick -= _OnClickEditorFightTeam;
        }
    }

    #region UI
    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    private void _OnClickEditorFightTeam(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_EDITOR_GUILD_FIGHT_TEAM", this);
    }

    /// <summary>
    /// Refreshes self info and the fight info for the page after the current index.
    /// </summary>
    private void _OnClickRefresh(GameObject go)
    {
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        Facade.Instance.SendNotification("GUILD_FIGHT_INFO", (byte)(nowPageIndex + 1));
    }


    private void _OnClickRuleBtn(GameObject go)
    {
        _PlayClickBtnSound();
        Pool.GetUI("GUI_GuildFightRule").GetComponent<GuildFightFulePanel>().parent = this;
    }

    void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
        ProtocolManager.instance.SendMessage(30045, new NetProtocol.OpenGuildFightPanelStatusUp());
    }

    /// <summary>
    /// Also switches the refresh button and arrows, since these depend on which page is shown.
    /// </summary>
    public void UpdatePagesIndex(int index)
	{
		nowPageIndex = index;
        _UpdateRefreshBtnStatus();
	}

    void OnRankPanel(GameObject go)
    {
        _PlayClickBtnSound();
        AllRankPanel panel = Pool.GetUI<AllRankPanel>("GUI_AllRankPanel");
        panel.GoPersonalRobbedResourcesRank();
        panel.parent = this;
    }
    
    void OnFightStatisticsPanel(GameObject go)
    {
        _PlayClickBtnSound();
        _statisticPanel = Pool.GetUI("GUI_GuildFightStatisticPanel").GetComponent<GuildFightStatisticsPanel>();
        _statisticPanel.parent = this;
    }

    /// <summary>
    /// Uses inline NGUI color codes with a maximum of 2; for example, 0 shows a red "0" followed by
    /// a blue "/2", and 1 shows "1/2" all in blue.
    /// </summary>
    private void _SetOffensiveTimes()
    {
        if (GuildManager.instance.oneselfData.atkTimes <= 0)
        {
            offensiveTimes.text = "[cc0000]" + GuildManager.instance.oneselfData.atkTimes + "[-]"
                 + "[00D2FF]" + "/" + 2 + "[-]";
        }
        else
        {
            offensiveTimes.text = "[00D2FF]" + GuildManager.instance.oneselfData.atkTimes
                + "/" + 2 + "[-]";
        }
    }
    
    /// <summary>
    /// While fewer than 2 attacks remain, counts `surplusAtkTime` down once per second. For
    /// example, with 1 attack and 2 seconds left, the first tick shows 00:00:01, the second shows
    /// 00:00:00, and the third reaches -1, clears the text, raises the count to 2 and requests
    /// fresh self info without resetting the countdown. Starting from 0 attacks, the count becomes
    /// 1 and the countdown restarts at 3600 seconds. The label is written before the increment, so
    /// it shows the old count until the next tick.
    /// </summary>
    IEnumerator _UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            if (GuildManager.instance.oneselfData.atkTimes < 2)
            {
                goRevert.SetActive(true);
                surplusAtkTime--;
                if (surplusAtkTime >= 0)
                {
                    _SetOffensiveTimes();
                    endDistance.text = (string.Empty + getFormatedTime(":", surplusAtkTime));
                }
                else
                {
                    endDistance.text = string.Empty;
                    _SetOffensiveTimes();
                    GuildManager.instance.oneselfData.atkTimes++;
                    if (GuildManager.instance.oneselfData.atkTimes < 2)
                    {
                        surplusAtkTime = 3600;
                    }
                    Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
                }
            }
            else
            {
                goRevert.SetActive(false);
                _SetOffensiveTimes();
            }
        }
    }

    // 更新自己的基本信息
    void _UpdateSelfBaseInfo()
    {
        if (!_isOpened)
        {
            return;
        }
        textPlayerName.text = PlayerManager.me.playerName;
        textAttackNum.text = GuildManager.instance.GetAttackPowerByID(PlayerManager.me.playerId).ToString();

        labelIcon.spriteName = PlayerManager.me.playerIcon.ToString();
        labelLevel.text = PlayerManager.me.playerLevel.ToString();

        if (GuildManager.instance.oneselfData.atkTimes < 2)
        {
            goRevert.SetActive(true);
        }
        else
        {
            goRevert.SetActive(false);
        }
    }


    /// <summary>
    /// Runs on the guild manager's self-info event and restarts the countdown from the server
    /// value, so any local drift is replaced on each update.
    /// </summary>
    void OnUpdateOneselfInfo(params object[] args)
    {
        _SetOffensiveTimes();
        surplusAtkTime = GuildManager.instance.oneselfData.atkTime;
        if (GuildManager.instance.oneselfData.atkTimes < 2)
        {
            endDistance.text = string.Empty + getFormatedTime(":", surplusAtkTime);
        }
        else
        {
            endDistance.text = string.Empty;
        }

        plunder.text = GuildManager.instance.oneselfData.robPointLastRound + "(" + OTManager.Get("guild_have_resource") +
                       GuildManager.instance.oneselfData.point + ")";


        // Skipped while the buff effects are deactivated, which leaves the buff label and effect
        // as they were.
        if (_isEffectAble)
        {
            _UpdateBuff();
        }

    }


    /// <summary>
    /// Narrows the long to int before formatting.
    /// </summary>
    string getFormatedTime(string separator = ":", long currentTime = 0)
    {
        return getFormatedTime(separator, (int)currentTime);
    }

    /// <summary>
    /// Splits seconds into zero-padded hours, minutes and seconds; for example, 3725 gives sec 5,
    /// min 2 and hour 1, so the result is "01:02:05". Hours do not wrap at 24, so 360000 seconds
    /// gives "100:00:00".
    /// </summary>
    string getFormatedTime(string separator = ":", int currentTime = 0)
    {
        int sec = currentTime % 60;

        int min = currentTime / 60 % 60;

        int hour = currentTime / 3600;

        string secs = sec.ToString();

        string mins = min.ToString();

        string hours = hour.ToString();

        mins = min < 10 ? "0" + mins : mins;

        secs = sec < 10 ? "0" + secs : secs;

        hours = hour < 10 ? "0" + hours : hours;

        return hours + separator + mins + separator + secs;
    }


    /// <summary>
    /// Before the fight starts, the guild area is hidden, the enemy info button is disabled, the
    /// tip label is shown and plunder is reset to zero values.
    /// </summary>
    private void _UpdatePublicContent()
    {
        if (_isGuildFightStarted)
        {
            goGuild.SetActive(true);
            enemyGuildInfoBtn.isEnabled = true;
            vactorLabel.gameObject.SetActive(false);
        }
        else
        {
            goGuild.SetActive(false);
            enemyGuildInfoBtn.isEnabled = false;
            vactorLabel.gameObject.SetActive(true);
            plunder.text = 0.ToString() + "(" + OTManager.Get("guild_have_resource") + 0 + ")";
        }
    }

    /// <summary>
    /// Only `startR` decides the state: a positive value marks the fight as not started, and zero
    /// or below marks it as started.
    /// </summary>
    private void _UpdateGuildFightTime(long startR,long overR)
    {
        _isGuildFightStarted = startR>0?false:true;
    }

    /// <summary>
    /// Sets the state from a flag and refreshes the shared layout; the enemy data and pages are
    /// left untouched.
    /// </summary>
    public void GuildFightInfo(bool isStarted, long seconds)
    {
       _isGuildFightStarted = isStarted;
        _UpdatePublicContent();
    }


    /// <summary>
    /// Hides the buff sprite and label when `buffAdd` is zero or negative, otherwise shows it as a
    /// percentage; the effect choice is refreshed in both cases.
    /// </summary>
    private void _UpdateBuff()
    {
        if (GuildManager.instance.oneselfData.buffAdd <= 0)
        {
            spriteBuff.gameObject.SetActive(false);
            labelBuff.gameObject.SetActive(false);
        }
        else
        {
            spriteBuff.gameObject.SetActive(true);
            labelBuff.gameObject.SetActive(true);
            labelBuff.text = GuildManager.instance.oneselfData.buffAdd.ToString() + "%";
        }
        _UpdateBuffEffects();
    }

    private void _UpdateBuffEffects()
    {
        // Integer division by 15 picks a tier. For example, `buffAdd` values 0–14 give none, 15–29
        // give effect 0, 30–59 (count 2–3) give effect 1, 60–104 (count 4–6) give effect 2, and
        // 105 or more give effect 3.
        int count = GuildManager.instance.oneselfData.buffAdd / 15;
        int index;
        if (count < 1)
        {
            index = -1;
        }
        else if (count == 1)
        {
            index = 0;
        }
        else if (count > 1 && count <= 3)
        {
            index = 1;
        }
        else if (count > 3 && count <= 6)
        {
            index = 2;
        }
        else
        {
            index = 3;
        }
        _ActiveBuffEffects(index);
    }
  
    /// <summary>
    /// Shows only the entry at `index` and hides every other entry; if `index` is -1 or beyond the
    /// list, all are hidden and the remembered index stays -1.
    /// </summary>
    private void _ActiveBuffEffects(int index)
    {
        _ActivatedBuffEffectsIndex = -1;
        for (int i = 0; i < buffEffects.Count; i++)
        {
            if (i == index)
            {
                _ActivatedBuffEffectsIndex = i;
                _SetBuffEffectsStatus(i, true);
            }
            else
            {
                _SetBuffEffectsStatus(i, false);
            }
        }
    }

    /// <summary>
    /// Starts true, so buff updates apply until `DeActivateBuffEffects` is called.
    /// </summary>
    bool _isEffectAble = true;  
    
    /// <summary>
    /// Stores the data and updates the started state first; everything after the check runs only
    /// for a started fight.
    /// </summary>
    public void GuildFightInfo(NetProtocol.Guild_fight_infoDown data)
    {
        _enemyGuildData = data;
        _UpdateGuildFightTime(data.fightStartTime, data.endTime);
        _UpdatePublicContent();
        if (_isGuildFightStarted)
        {

            // `enemyPlayerInfo` holds groups, each with its own player array; members are counted
            // and their power summed across all groups. The owner name is the last President
            // found, or null if there is none.
            if (data.enemyPlayerInfo != null)
            {
                _enemyGuildMemberNum = 0;
                _enemyGuildPower = 0;
                _enemyGuildOwnerName = null;
                foreach (var group in data.enemyPlayerInfo)
                {
                    foreach (var enemy in group.enemyPlayerInfo)
                    {
                        _enemyGuildMemberNum++;
                        _enemyGuildPower += enemy.power;
                        if (enemy.office == (byte)OfficeType.President)
                        {
                            _enemyGuildOwnerName = enemy.nickname;
                        }
                    }
                }
            }
            else
            {
                // Only the member count is cleared here, so power and owner name keep the values
                // from the previous data.
                _enemyGuildMemberNum = 0;
            }

            plunder.text = GuildManager.instance.oneselfData.robPointLastRound + "(" + OTManager.Get("guild_have_resource") +
                           GuildManager.instance.oneselfData.point + ")";


            rank.text = data.rank.ToString();

            var list = data.enemyPlayerInfo;

            // With no enemy groups, the tip label is shown and its text depends on whether
            // `data.type` equals 5.
            if (list == null || list.Length <= 0)
            {
                vactorLabel.gameObject.SetActive(true);
                if (data.type == 5)
                {
                    vactorLabel.text = OTManager.Get("guild_new_guild_tips");
                }
                else
                {
                    vactorLabel.text = OTManager.Get("guild_fight_no_opp_guild");
                }
            }
            else
            {
                vactorLabel.gameObject.SetActive(false);
            }
            // Clears the shared flag on the first fight data after it is set and re-requests self
            // info once.
            if (GuildProxy.isWatchingVideo)
            {
                GuildProxy.isWatchingVideo = false;
                Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
            }
            if (null == page)
            {
                page = Pool.GetComponent<GuildFightPanelPages>(Pool.Get("GuildFightPanelPages", _goGh.transform));
            }
            page.UpdateContent(data);
        } 
    }
    #endregion


    /// <summary>
    /// Builds the popup from the summary cached by the last started-fight data rather than from
    /// fresh data.
    /// </summary>
    void _OnClickEnemyGuildInfoBtn(GameObject go)
    {
        _PlayClickBtnSound();
        var data = new GuildEnemyGuildInfo
        {
            guildMemberNum = _enemyGuildMemberNum,
            guildOwnerName = _enemyGuildOwnerName,
            guildPower = _enemyGuildPower
        };

        var go2 = Pool.GetUI("GUI_EnemyGuildInfo");
        go2.GetComponent<GuildEnemyGuildInfoPanel>().UpdateContent(data);
    }

    /// <summary>
    /// Page 1 shows the refresh button and left arrow and hides the right arrow; any other index
    /// shows the reverse.
    /// </summary>
    void _UpdateRefreshBtnStatus()
    {
        if (nowPageIndex == 1)
        {
            refreshBtn.gameObject.SetActive(true);
            _btnLeft.SetActive(true);
            _btnRight.SetActive(false);
        }
        else
        {
            refreshBtn.gameObject.SetActive(false);
            _btnLeft.SetActive(false);
            _btnRight.SetActive(true);
        }
    }
}
