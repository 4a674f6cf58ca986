/*
 * Runs the guild main screen and keeps it in step with server replies and guild manager events.
 * `_Init` sets widget visibility from the player's office and the applier count, hooks button
 * clicks, two protocol replies and four `GuildManager` events, then asks for guild info, members
 * and opponent resources. `_Dispose` undoes each of those hooks. Replies fill the labels, the
 * member list and a countdown. `surplusEndTime` holds that countdown, and a coroutine lowers it
 * once per second. A small popup class with close and settings buttons follows the view.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic;
using Basic.Net.Protocol;
using Basic.Managers;
using Basic.Timing;

/// <summary>
/// Main guild panel. Every widget property forwards to the `Layout_GuildMainView` component on the
/// same GameObject, so the view holds no widget references of its own apart from child panels.
/// </summary>
public class GuildMainView : Panel
{
    private Layout_GuildMainView _mLayout;
    /// <summary>
    /// Set true by `_UpdateGuildFightTime` when no time remains before the fight starts (start
    /// remaining is zero or less).
    /// </summary>
    private bool _isGuildFightStarted = false;
    /// <summary>
    /// Set from the opponent-resources reply (type 3) or from fight info whose type is
    /// `GuildType.Expedition`.
    /// </summary>
    private bool _canGuildFight = false;
    private GuildHallPanel guildHallPanel;
    private GuildFightPanel guildFightPanel;
    /// <summary>
    /// Prefix placed before the formatted countdown in `endDistance`; it is cleared while the fight
    /// has not yet started.
    /// </summary>
    private string _guildFightStr = string.Empty;

    private Guild_fight_infoDown _guildFightInfo;
    /// <summary>
    /// Seconds left on the current countdown. `_UpdateGuildFightTime` sets it and `_UpdateTime`
    /// counts it down.
    /// </summary>
    private long surplusEndTime;
    /// <summary>
    /// Longest notice, in characters, that `_OnPressEnter` will offer to save.
    /// </summary>
    private const int GUILD_NOTE_MAX_NUM = 189;
    /// <summary>
    /// Notice text last received in guild data. `_OnPressEnter` compares edits against it to reject
    /// unchanged submissions.
    /// </summary>
    private string _oldNoticeStr = string.Empty;
    private const byte GUILD_WIN = 1;
    private const byte GUILD_FAIL = 0;


    #region Components

    /// <summary>
    /// Looks up the layout component once, on first access, and caches it for all the widget
    /// properties below.
    /// </summary>
    private Layout_GuildMainView _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildMainView>();
            }
            return _mLayout;
        }
    }

    public UILabel guildName
    {
        get { return _layout.guildName; }
    }
    public UILabel guildRes
    {
        get { return _layout.guildRes; }
    }
    public UILabel guildId
    {
        get { return _layout.guildId; }
    }

    public UILabel preGuildFightLabel
    {
        get { return _layout.preGuildFightLabel; }
    }
    public GameObject objGuildFightInfo
    {
        get { return _layout.objGuildFightInfo; }
    }
    public UILabel textMyGuildName
    {
        get { return _layout.textMyGuildName; }
    }

    public UILabel textMyGuildResources
    {
        get { return _layout.textMyGuildResources; }
    }

    public UILabel textOppGuildName
    {
        get { return _layout.textOppGuildName; }
    }

    public UILabel textOppGuildResources
    {
        get { return _layout.textOppGuildResources; }
    }

    public UISprite myGuildResourceBar
    {
        get { return _layout.myGuildResourceBar; }
    }

    public UISprite oppGuildResourceBar
    {
        get { return _layout.oppGuildResourceBar; }
    }
    public UISprite holoForApplyingBtn
    {
        get { return _layout.holoForApplyingBtn; }
    }

    public UILabel guildPowerLabel
    {
        get { return _layout.guildPowerLabel; }
    }

    public UILabel guildRankLabel
    {
        get { return _layout.guildRankLabel; }
    }

    public UILabel guildWinNumLabel
    {
        get { return _layout.guildWinNumLabel; }
    }

    public UILabel guildNoticeLabel
    {
        get { return _layout.guildNoticeLabel; }
    }
    public UILabel myRankLabel
    {
        get { return _layout.myRankLabel; }
    }
    public UIButton guildRankBtn
    {
        get { return _layout.guildRankBtn; }
    }
    public UIButton guildShopBtn
    {
        get { return _layout.guildShopBtn; }
    }
    public UIButton guildFightBtn
    {
        get { return _layout.guildFightBtn; }
    }
    public UIButton guildExpedition
    {
        get { return _layout.guildExpedition;}
    }
    public UISprite swordSprite
    {
        get { return _layout.swordSprite; }
    }
    public UISprite crownSprite
    {
        get { return _layout.crownSprite; }
    }
    public UILabel textRodPoint
    {
        get { return _layout.textRodPoint; }
    }
    
    public UISprite imgWinOrFail
    {
        get { return _layout.imgWinOrFail; }
    }

    public PhalanxBox members
    {
        get { return _layout.members; }
    }
    public UIScrollView scrollView
    {
        get { return _layout.scrollView; }
    }
    public UIButton closeBtn
    {
        get { return _layout.closeBtn; }
    }
    public UIButton webBtnClose
    {
        get
        {
            return _layout.webBtnClose;
        }
    }

    public UILabel endDistance
    {
        get { return _layout.endDistance; }
    }
    public UISprite spriteDotRed
    {
        get { return _layout.spriteDotRed; }
    }
    public UIButton guildManagerBtn
    {
        get { return _layout.guildManagerBtn; }
    }
    public GameObject goRes
    {
        get { return _layout.goRes; }
    }
    public GameObject resBar
    {
        get { return _layout.resBar; }
    }
    public UIInput editor
    {
        get { return _layout.editor; }
    }
    public UILabel txtGuildNote
    {
        get { return _layout.txtGuildNote; }
    }
    private GuildMemberPanel _guildMemberPanel;
    /// <summary>
    /// Member list panel that `_applyList` creates lazily and then reuses; the setter lets other
    /// code replace or clear it.
    /// </summary>
    public GuildMemberPanel guildMemberPanel
    {
        get { return _guildMemberPanel; }
        set{ _guildMemberPanel = value; }
    }
    #endregion

    #region Functions
    /// <summary>
    /// Loops for as long as the coroutine runs. Each second it lowers `surplusEndTime` while it is
    /// positive and rewrites the label. At zero the decrement stops and the label keeps its last
    /// text; for example, a value of 3 reaches 0 after three ticks and then stays there.
    /// </summary>
    private System.Collections.IEnumerator _UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (surplusEndTime > 0) {
                surplusEndTime--;
                if (surplusEndTime < 0) {
                    endDistance.text = string.Empty;
                } else {     
                    endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);
                }
            }
        }
    }
    /// <summary>
    /// Forwards the page index only while a fight panel is open.
    /// </summary>
    public void UpdateGuildFightPanelPagesIndex(int index) 
    {
        if (null!= guildFightPanel)
        {
            guildFightPanel.UpdatePagesIndex(index);
        }
    }
    /// <summary>
    /// Asks for fight times each time the panel is enabled. The coroutine is started by name, so
    /// `_Dispose` can stop it with the matching string overload.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        SendNotification("GET_GUILD_FIGHT_TIME");

        StartCoroutine("_UpdateTime");

    }
    /// <summary>
    /// Splits a count of seconds into hours, minutes and seconds before handing them to
    /// `TimeManager`. For example, 3725 gives 1 h 2 m 5 s. Hours are not wrapped, so 90000 gives 25
    /// h 0 m 0 s.
    /// </summary>
    private string getFormatedTime(string separator = ":", int currentTime = 0)
    {
        int second = currentTime % 60;
        int minute = (currentTime / 60) % 60;
        int hour = currentTime / 3600;
        string strSecond = second.ToString();
        string strMinute = minute.ToString();
        string strHour = hour.ToString();
        string dis = TimeManager.instance.ChangeTimeToString(hour, minute, second);

        return dis;
    }
    /// <summary>
    /// Order matters here: widgets are reset, visibility is set, and all listeners are registered
    /// before any request goes out, so replies always find a handler.
    /// </summary>
    protected override void _Init()
    {
        base._Init();
        // Clears a leftover waiting flag so that a fight panel request from an earlier opening
        // cannot open the fight panel now.
        GuildProxy.isWaitingForFightInfo = false;
        endDistance.text = string.Empty;
        goRes.SetActive(false);
        if (txtGuildNote != null)
        {
            txtGuildNote.gameObject.SetActive(false);
        }
        objGuildFightInfo.SetActive(false);
        textRodPoint.gameObject.SetActive(false);
        swordSprite.gameObject.SetActive(false);
        crownSprite.gameObject.SetActive(false);
        myRankLabel.gameObject.SetActive(false);
        // The red dot shows only while there is at least one pending applier;
        // `_OnGuildAppliersNumUpdated` repeats the same rule later.
        if (GuildManager.instance.appliersNum > 0)
        {
            spriteDotRed.gameObject.SetActive(true);
        }
        else
        {
            spriteDotRed.gameObject.SetActive(false);
        }
        // The applying highlight needs both an office at or below `VicePresident` in numeric value
        // and an `applyStep` below 1.
        if (GuildManager.instance.oneselfData.office <= (byte)OfficeType.VicePresident && GuildManager.instance.applyStep < 1)
        {
            holoForApplyingBtn.gameObject.SetActive(true);
        }
        else
        {
            holoForApplyingBtn.gameObject.SetActive(false);
        }
        if (GuildManager.instance.oneselfData.office <= (byte)OfficeType.VicePresident)
        {
            guildManagerBtn.gameObject.SetActive(true);
        }
        else
        {
            guildManagerBtn.gameObject.SetActive(false);
        }

        // When a web close button exists, it also closes the view and the normal close button is
        // hidden. The normal button still gets its handler.
        if (null != webBtnClose)
        {
            Pool.GetComponent<UIEventListener>(webBtnClose).onClick += _Exit;
            closeBtn.gameObject.SetActive(false);
        }
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _Exit;
        Pool.GetComponent<UIEventListener>(guildManagerBtn).onClick += _OnClickGuildManagerListBtn;
        Pool.GetComponent<UIEventListener>(guildRankBtn).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editor).onSubmit += _OnPressEnter;
        Pool.GetComponent<UIEventListener>(guildShopBtn).onClick += _OnClickShopBtn;
        Pool.GetComponent<UIEventListener>(guildFightBtn).onClick += _OnClickGuildFightBtn;
        // Reply id 30039 carries fight start, end and reward times; id 30041 carries opponent
        // resources. `_Dispose` removes both with the same ids and delegates.
        ProtocolManager.instance.AddProtocolListent<PtAction<Guild_FightTimeDown>>(30039, _OnGetGuildFightTime);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildUpdateOppGuildResourcesDown>>(30041, _OnUpdateOppGuildResources);

        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_DATA, OnUpdateGuildData);
        EventManager.instance.AddEventListener<System.Action>(GuildManager.instance, GuildManager.GUILD_APPLIER_NUM_UPDATED, _OnGuildAppliersNumUpdated);
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_MEMBERS, OnUpdateMember);
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_GET_APPLY_MODE_DOWN, _OnGuildApplyModeUpdated);
        SendNotification("GET_GUILD_INFO", GuildManager.instance.oneselfData.guildId);
        SendNotification(NotifyConfig.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);
        // Sends message 30041 with no body; its reply arrives in `_OnUpdateOppGuildResources`.
        ProtocolManager.instance.SendMessage(30041, null);

        // The member list is requested only when the player belongs to a guild.
        if (GuildManager.instance.isHaveGuild)
        {
            SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
        }
        
    }
    /// <summary>
    /// Mirrors `_Init`. It stops the countdown coroutine by the name used to start it, pops the
    /// town UI state pushed in `_Init`, and removes each listener with the same delegate that was
    /// added.
    /// </summary>
    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");

        base._Dispose();
        SendNotification(NotifyConfig.POP_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<Guild_FightTimeDown>>(30039, _OnGetGuildFightTime);

        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildUpdateOppGuildResourcesDown>>(30041, _OnUpdateOppGuildResources);
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_DATA, OnUpdateGuildData);
        EventManager.instance.RemoveEventListener<System.Action>(GuildManager.instance, GuildManager.GUILD_APPLIER_NUM_UPDATED, _OnGuildAppliersNumUpdated);
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_MEMBERS, OnUpdateMember);
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_GET_APPLY_MODE_DOWN, _OnGuildApplyModeUpdated);
        if (null != webBtnClose)
        {
            Pool.GetComponent<UIEventListener>(webBtnClose).onClick -= _Exit;
        }
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _Exit;
        Pool.GetComponent<UIEventListener>(guildManagerBtn).onClick -= _OnClickGuildManagerListBtn;
        Pool.GetComponent<UIEventListener>(guildRankBtn).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(editor).onSubmit -= _OnPressEnter;
        Pool.GetComponent<UIEventListener>(guildShopBtn).onClick -= _OnClickShopBtn;
        Pool.GetComponent<UIEventListener>(guildFightBtn).onClick -= _OnClickGuildFightBtn;
    }
    /// <summary>
    /// Closes both child panels and drops their references, so the next open call builds a fresh
    /// panel.
    /// </summary>
    public void HideAll()
    {
        if (guildHallPanel != null)
        {
            guildHallPanel.HideAll();
            guildHallPanel.ToClosePanel();
            guildHallPanel = null;
        }

        if (guildFightPanel != null)
        {
            guildFightPanel.HideAll();
            guildFightPanel.ToClosePanel();
            guildFightPanel = null;
        }
    }
    public void _OnGuildApplyModeUpdated(params object[] args)
    {
        _UpdateNotice();
    }

    /// <summary>
    /// A reply of type 3 fills the two-guild comparison; any other type hides it and shows a rob
    /// point of "0". The bar is our share of combined resources. For example, 300 ours and 100
    /// theirs gives a total of 400 and a fill of 0.75, and the crown shows. Equal resources show
    /// neither crown nor sword.
    /// </summary>
    private void _OnUpdateOppGuildResources(int errCode, GuildUpdateOppGuildResourcesDown down)
    {
        _canGuildFight = (down.type == 3) ? true : false;
        if (_canGuildFight)
        {
            objGuildFightInfo.SetActive(true);
            textMyGuildName.text = GuildManager.instance.GuildData.guild_name;
            textMyGuildResources.text = GuildManager.instance.GuildData.res.ToString();
            textOppGuildName.text = down.oppGuildName;
            textOppGuildResources.text = down.resources.ToString();
            textRodPoint.gameObject.SetActive(true);
            textRodPoint.text = GuildManager.instance.oneselfData.robPoint.ToString();
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildRes.text = GuildManager.instance.GuildData.res.ToString();
            myRankLabel.gameObject.SetActive(true);
            // A rank of zero or less shows the localized "none" text instead of a number.
            myRankLabel.text = down.rank > 0 ? down.rank.ToString() : OTManager.Get("guild_none");
            var total = down.resources + GuildManager.instance.GuildData.res;
            myGuildResourceBar.fillAmount = (float)GuildManager.instance.GuildData.res / (float)total;

            if (GuildManager.instance.GuildData.res > down.resources)
            {
                crownSprite.gameObject.SetActive(true);
                swordSprite.gameObject.SetActive(false);
            }
            else if (GuildManager.instance.GuildData.res < down.resources)
            {
                crownSprite.gameObject.SetActive(false);
                swordSprite.gameObject.SetActive(true);
            }
            else
            {
                crownSprite.gameObject.SetActive(false);
                swordSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            objGuildFightInfo.SetActive(false);
            textRodPoint.gameObject.SetActive(true);
            textRodPoint.text = "0";
            guildId.text = GuildManager.instance.GuildData.guild_id.ToString();
            guildName.text = GuildManager.instance.GuildData.guild_name;
            guildRes.text = GuildManager.instance.GuildData.res.ToString();
        }
    }

    private void _OnClickShopBtn(GameObject go)
    {
        SendNotification(NotifyConfig.SHOW_SHOP, ShopCommodity.ShopType.GuildStore);
    }
    /// <summary>
    /// Logs the raw remaining times and passes them, with the reward fields, to the shared
    /// countdown setup.
    /// </summary>
    private void _OnGetGuildFightTime(int errCode, Guild_FightTimeDown down)
    {
        Log.Debug("=========got guild fight down=====");
        Log.Debug("start remain:" + down.RemainStart);
        Log.Debug("over remain:" + down.RemainOver);
        _UpdateGuildFightTime(down.RemainStart, down.RemainOver, down.rewardsIndex, down.rewardsRemain);
    }
    /// <summary>
    /// Refreshes rank, rob points and power from guild data. It shows the localized "no rank" text
    /// for ranks of zero or below.
    /// </summary>
    private void OnUpdateGuildData(params object[] args)
    {
        guildRankLabel.text = GuildManager.instance.GuildData.rank > 0 ? GuildManager.instance.GuildData.rank.ToString() : OTManager.Get("guild_no");
        guildWinNumLabel.text = GuildManager.instance.oneselfData.robPoint.ToString();

        guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();

        // The notice field is refreshed first, and only then is the server notice recorded, so
        // later edits are compared with the text the server holds.
        _UpdateNotice();

        _oldNoticeStr = GuildManager.instance.GuildData.notice;

        if (null != guildHallPanel)
        {
            guildHallPanel.UpdateContent();
        }
    }

    /// <summary>
    /// An empty notice is replaced with a default message chosen by the join mode, automatic or
    /// manual. Encoding support is turned on for these localized texts, so any markup in them is
    /// rendered.
    /// </summary>
    private void _UpdateNotice()
    {
        if (string.IsNullOrEmpty(GuildManager.instance.GuildData.notice))
        {
            if (GuildManager.instance.GuildData.agreeMode == (byte)GuildAgreeMode.Auto)
            {
                editor.value = OTManager.Get("guild_notice_for_auto_apply");
                editor.label.supportEncoding = true;
            }
            else
            {
                editor.value = OTManager.Get("guild_notice_for_manual_apply");
                editor.label.supportEncoding = true;
            }
        }
        else
        {
            editor.value = GuildManager.instance.GuildData.notice;
        }
    }

    /// <summary>
    /// Rebuilds the member list from `GuildManager.MemberData`. Each entry is an object array in
    /// fixed positional order: office, id, name, level, power, icon, vip. Unboxing casts must match
    /// the stored types exactly, or they throw `InvalidCastException`.
    /// </summary>
    private void OnUpdateMember(params object[] args)
    {
        Log.Debug("Update member");
        List<Get_guild_memberDown> data = new List<Get_guild_memberDown>();
        if (GuildManager.instance.MemberData!=null&& GuildManager.instance.MemberData.Count>0)
        {
            Log.Debug("------------------------------------------- " + GuildManager.instance.MemberData.Count);
            foreach (object[] obj in GuildManager.instance.MemberData)
            {
                data.Add(new Get_guild_memberDown()
                {
                    office = (byte)obj[0],
                    player_id = (long)obj[1],
                    player_name = (string)obj[2],
                    player_lv = (int)obj[3],
                    player_power = (int)obj[4],
                    player_icon = (int)obj[5],
                    player_vip = (int)obj[6],
                });
            }
            // Sorted before display, so item i in the box shows the i-th member by `_CompareTo`
            // order.
            data.Sort((Get_guild_memberDown a, Get_guild_memberDown b) =>
            {
                return _CompareTo(a, b);
            });
        }
        else
        {
            Log.Debug("GuildManager.instance.MemberData is Null");
        }
        

        // Resizes the box to the member count and fills each created item with the sorted entry at
        // the same index. The second argument, 2, is passed to every item.
        members.Reset(GuildManager.instance.MemberData.Count, 1, GuildManager.instance.MemberData.Count);
        Log.Debug("Member Count: " + GuildManager.instance.MemberData.Count);
        for (int i = 0; i < members.items.Count; ++i)
        {
            GuildMemberItem item = Pool.GetComponent<GuildMemberItem>(members.Get(i));
            var member = data[i];
            item.MemberInfo(member, 2);
        }
    }

    /// <summary>
    /// Orders members by office ascending, then by power descending (negating turns the ascending
    /// compare around), then by name. For example, two members of the same office with powers 500
    /// and 800 sort the 800 member first.
    /// </summary>
    private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b)
    {
        if (a.office != b.office)
        {
            return a.office.CompareTo(b.office);
        }

        if (a.player_power != b.player_power)
        {
            return (-a.player_power).CompareTo(-b.player_power);
        }

        return a.player_name.CompareTo(b.player_name);
    }

    /// <summary>
    /// Rewrites only the power label, without touching the other guild fields.
    /// </summary>
    public void UpdatePower()
    {
        Log.Debug("New power: " + GuildManager.instance.GuildData.power.ToString());

        guildPowerLabel.text = GuildManager.instance.GuildData.power.ToString();
    }

    /// <summary>
    /// A start remaining of zero or less means the fight has begun. The countdown then follows the
    /// reward time if it is positive, otherwise the end time, and the resource panel is shown.
    /// Otherwise it counts down to the start and hides the resource panel. For example, start 0,
    /// end 1200 and reward 0 gives a 1200 s countdown.
    /// </summary>
    private void _UpdateGuildFightTime(long startR, long overR, byte index, int rewardsR)
    {
        _isGuildFightStarted = (startR > 0) ? false : true;
        if (_isGuildFightStarted)
        {
            if (rewardsR > 0)
            {
                surplusEndTime = rewardsR;
                preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", index.ToString());
            }
            else
            {
                surplusEndTime = overR;
                preGuildFightLabel.text = OTManager.Get("guild_rewards_distance", index.ToString());
            }
            
            goRes.SetActive(true);
        }
        else
        {
            surplusEndTime = startR;
            goRes.SetActive(false);
            preGuildFightLabel.text = OTManager.Get("guild_fight_start", index.ToString());
            _guildFightStr = string.Empty;
        }

        // The label is written at once, so the new time shows without waiting for the next
        // one-second tick.
        endDistance.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);
    }

    /// <summary>
    /// Updates the countdown, caches the fight info and passes it to the fight panel if one is
    /// open.
    /// </summary>
    public void UpgradeGuildFight(Guild_fight_infoDown data)
    {
        _UpdateGuildFightTime(data.fightStartTime, data.endTime, data.rewardsIndex, data.rewardsRemain);

        _canGuildFight = (data.type == (int)GuildType.Expedition) ? true : false;
        _guildFightInfo = data;
        if (null != guildFightPanel)
        {
            guildFightPanel.GuildFightInfo(data);
        }
    }

    /// <summary>
    /// Opens the fight panel only when none exists and the fight button has set the waiting flag.
    /// The flag is then cleared, so later calls do nothing until the button is pressed again.
    /// </summary>
    public void ShowGuildFightPanel()
    {
        if (null == guildFightPanel && GuildProxy.isWaitingForFightInfo)
        {
            GameObject panel = Pool.GetUI("GUI_GuildFightPanel");
            guildFightPanel = panel.GetComponent<GuildFightPanel>();

            GuildProxy.isWaitingForFightInfo = false;
        }
    }

    public void UpdateFightStatisticsContent(Guild_fight_statistics[] data)
    {
        if (guildFightPanel != null)
        {
            guildFightPanel.UpdateStatisticsContent(data);
        }        
    }

    private void _OnClickBtnBuild(GameObject go)
    {
    }
    /// <summary>
    /// The chairman cannot quit while other members remain; a notify popup appears instead and no
    /// quit request is sent.
    /// </summary>
    private void _OnClickQuitGuildBtn(GameObject go)
    {
        Audio.PlayClickOk();
        if (GuildManager.instance.IsChairman && GuildManager.instance.GuildData.member_count>1)
        {
            GameObject panel = Pool.GetUI("GUI_Notify");
            Notify notify = panel.GetComponent<Notify>();
            notify.SetNotify(OTManager.Get("guild_dispose_guild_fail"), null);
            return;
        }
        SendNotification(NotifyConfig.QUIT_GUILD);
    }

    /// <summary>
    /// Sets the waiting flag before calling `ShowGuildFightPanel`, so the panel opens right away.
    /// Fight info is then requested with argument 0.
    /// </summary>
    private void _OnClickGuildFightBtn(GameObject go)
    {
        _PlayClickBtnSound();
        GuildProxy.isWaitingForFightInfo = true;
        ShowGuildFightPanel();
        SendNotification(NotifyConfig.GUILD_FIGHT_INFO, (byte)0);
    }

    /// <summary>
    /// Same visibility rules as in `_Init`, applied again whenever the applier count changes; the
    /// red dot is skipped if the layout lacks it.
    /// </summary>
    private void _OnGuildAppliersNumUpdated()
    {
        if (spriteDotRed != null)
        {
            if (GuildManager.instance.appliersNum > 0)
            {
                spriteDotRed.gameObject.SetActive(true);
            }
            else
            {
                spriteDotRed.gameObject.SetActive(false);
            }
        }
        if (GuildManager.instance.oneselfData.office <= (byte)OfficeType.VicePresident && GuildManager.instance.applyStep < 1)
        {
            holoForApplyingBtn.gameObject.SetActive(true);
        }
        else
        {
            holoForApplyingBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the shared ranking panel and switches it to the guild ranking.
    /// </summary>
    private void _OnClickBtnRank(GameObject go)
    {
        _PlayClickBtnSound();
        AllRankPanel allRankPanel = Pool.GetUI<AllRankPanel>("GUI_AllRankPanel");
        allRankPanel.goGuildRank();
    }
    
    /// <summary>
    /// Only offices below `Elite` in numeric value may view the applier list; others get a "lack of
    /// right" hint. The member panel is created once and reused.
    /// </summary>
    private void _applyList()
    {
        _PlayClickBtnSound();
        if (GuildManager.instance.oneselfData.office < (byte)OfficeType.Elite)
        {
            if (null == _guildMemberPanel)
            {
                _guildMemberPanel = Pool.GetUI("GUI_GuildMemberListPanel").GetComponent<GuildMemberPanel>();
            }
            _guildMemberPanel.UpdateGuildApplierList();
        }
        else
        {
            Hint.Show(OTManager.Get("guild_lack_of_right"));
        }
    }
    private void _OnClickGuildManagerListBtn(GameObject go)
    {
        _applyList();
    }
    /// <summary>
    /// Acts only while the notice field has focus. Unchanged text is refused with a hint, and text
    /// longer than 189 characters gets a notify popup. Otherwise a confirmation alert is shown, and
    /// only its confirm callback sends the notice.
    /// </summary>
    public void _OnPressEnter(GameObject go)
    {
        Log.Debug("press enter");
        if (editor.isSelected)
        {
            _PlayClickBtnSound();
            if (_oldNoticeStr == editor.value)
            {
                Hint.Show(OTManager.Get("guild_notice_is_not_changed"));
                return;
            }
            if (editor.value.Length > GUILD_NOTE_MAX_NUM)
            {
                GameObject panel = Pool.GetUI("GUI_Notify");
                Notify notify = panel.GetComponent<Notify>();
                notify.SetNotify(OTManager.Get("guild_notice_num_limit", GUILD_NOTE_MAX_NUM.ToString()), null);
                return;
            }
            Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
            alert.SetAlertInfo(OTManager.Get("guild_if_save_guild_notice"), () => 
            {
                SendNotification(NotifyConfig.PUBLIC_NOTICE, editor.text);   
            }, null);
        }
    }


    private void _OnChanged(GameObject go)
    {
        Log.Debug("fffffff");
    }

    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Plays the return sound and asks, by notification, for the guild main view to be hidden.
    /// </summary>
    private void _Exit(GameObject go)
    {
        Audio.PlayClickReturn();
        SendNotification(NotifyConfig.HIDE_GUILD_MAIN_VIEW);
    }
    #endregion

}
/// <summary>
/// Popup panel with a masked background, a close button and a settings button; it finds its widgets
/// by child name on `_Init`.
/// </summary>
public class GuildManagerListPanel : Panel
{
    private UISprite _imgBg;
    private UISprite _imgFrame;
    private UIButton _btnClose;
    private UIButton _btnSetting;

    /// <summary>
    /// Marks the panel as a masked popup before `_Init` runs.
    /// </summary>
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }   
    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }
    private void _InitReference()
    {
        // Looks up each widget by its child GameObject name, so renaming a child in the prefab
        // breaks the lookup.
        _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgBg");
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnSetting = UIUtil.GetChildByName<UIButton>(gameObject, "btnSetting");        
    }
    private void _InitListener()
    {        
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnSetting).onClick += _OnClickBtnSetting;
    }
    private void _OnClickBtnClose(GameObject go)
    {
        // Closing returns the panel's GameObject to the pool instead of destroying it.
        Pool.Recycle(gameObject);
    }
    private void _OnClickBtnSetting(GameObject go)
    {
        SendNotification(NotifyConfig.SHOW_GUILD_SETTINGS);
    }

    /// <summary>
    /// Removes the two click handlers added in `_InitListener`.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnSetting).onClick -= _OnClickBtnSetting;
    }
}
