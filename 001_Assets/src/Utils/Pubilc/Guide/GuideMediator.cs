/*
 * Keeps track of which ToturialType guides the player has finished. On registration it hooks three
 * server replies, then either marks every guide done (player level above 15) or asks the server
 * for saved progress. The progress reply fills _overToturials, back-fills follow-up guides and
 * then sends the player either to town or into the scripted learning fight. Notifications show,
 * hide or finish steps through one pooled Toturial panel. New completions are sent to the server
 * and, once the server acknowledges them, stored in PlayerPrefs under a key made from the server
 * and player.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Managers.Helper;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using JsonFx.Json;
using Basic;
using Basic.Message;
using Basic.Net;
using Basic.Net.Protocol;
using PureMVC.Interfaces;
public class GuideMediator : Mediator
{
    #region Const

    public new static string NAME = "GuideMediator";
    public const string LEARN_FIGHT_DATA = "learn_fight_toturial";

    public const string KEY_PREFIX = "ZSZB_TOTURIAL_";
    /// <summary>
    /// Example: server 3 and player 1001 give "ZSZB_TOTURIAL_3_1001".
    /// </summary>
    private string key { get { return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId; } }

    #endregion
    #region Private Variables

    /// <summary>
    /// The counter is reset to 0 when the learning fight starts. Each LEARN_OPRATION show request
    /// increments it first, so the first request shows step 1.
    /// </summary>
    int _learnFightStep = -1;
    /// <summary>
    /// 引导弹窗
    /// </summary>
    Alert _alert;

    /// <summary>
    /// 本地已经完成的引导
    /// </summary>
    string _over = string.Empty;
    /// <summary>
    /// 引导说明窗
    /// </summary>
    Toturial _toturial;

    #endregion
    #region Properties
    #endregion
    #region Public Functions

    public GuideMediator()
        : base(NAME)
    {

    }

    #endregion
    #region Mediator Implements

    /// <summary>
    /// The listeners are added before the progress request is sent, so the handler is already in
    /// place when the reply arrives.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>((int)MethodIdDefine.COMPLETE_TOTURIAL_CMD_S2C, _OnUpdateToturialProcessComplete);
        ProtocolManager.AddListener<PtAction>((int)MethodIdDefine.COVER_TOTURIAL_CMD_S2C, _OnUpdateToturialProcessCover);
        ProtocolManager.AddListener<PtAction<Get_toturial_processDown>>((int)MethodIdDefine.TOTURIAL_PROCESS_CMD_S2C, _OnUpdateGuild);
        // Guides in this list can be shown again even after they are passed; see _ShowToturial.
        _canRepeatToturials = new List<ToturialType>() { ToturialType.CLICK_SUMMON_EQUIPMENT, ToturialType.CLICK_HEROUP, ToturialType.CLICK_SUMMON_SKILL, ToturialType.CLICK_ARENA_COUNTADD, ToturialType.CLICK_BUY_EXP, ToturialType.BUY_ENERGY, ToturialType.BUY_WINE };
        // Players above level 15 skip the server query, and the no-argument overload marks every
        // guide as done.
        if (PlayerManager.me.playerLevel > 15)
            _UpdateToturialProgress();
        else
            ProtocolManager.Send<Get_toturial_processUp>((int)MethodIdDefine.TOTURIAL_PROCESS_CMD_C2S, null);
    }
    /// <summary>
    /// Runs when the server accepts a cover request; it saves _over, which the no-argument
    /// _UpdateToturialProgress filled just before sending that request.
    /// </summary>
    void _OnUpdateToturialProcessCover(int errCode)
    {
        if (errCode == 0)
        {
            //本地记录
            PlayerPrefs.SetString(key, _over);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Example: passed guides with values 1, 5 and 7 are stored as "1,5,7".
    /// </summary>
    void _OnUpdateToturialProcessComplete(int errCode)
    {
        if (errCode == 0)
        {
            //本地记录
            //将id集合连接为【，】分隔的字符串
            string over = string.Join(",", _overToturials.ConvertAll<string>(t => ((int)t).ToString()).ToArray());
            PlayerPrefs.SetString(key, over);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Progress is applied only while _overToturials is null or empty, so a later reply cannot
    /// replace progress that is already in memory.
    /// </summary>
    void _OnUpdateGuild(int errCode, Get_toturial_processDown down = null)
    {
        if (errCode == 0)
        {
            if (_overToturials == null || _overToturials.Count < 1)
            {
                _overToturials = new List<ToturialType>(Array.ConvertAll<int, ToturialType>(down.process, id => (ToturialType)id));
                // Each check pairs a passed guide with a missing follow-up and records the
                // follow-up as passed. For example, LEARN_OPRATION passed without
                // CLICK_SUMMON_EQUIPMENT adds GUILDLINE_SUMMON_EQUIP. Each addition also sends a
                // completion request to the server.
                if (IsToturialPassed(ToturialType.LEARN_OPRATION) && !IsToturialPassed(ToturialType.CLICK_SUMMON_EQUIPMENT))
                {
                    _UpdateToturialProgress(ToturialType.GUILDLINE_SUMMON_EQUIP);
                }
                if (IsToturialPassed(ToturialType.CLICK_SUMMON_SKILL) && !IsToturialPassed(ToturialType.CLICK_HEROUP))
                {

                    _UpdateToturialProgress(ToturialType.GUILDLINE_HEROUP);
                    _UpdateToturialProgress(ToturialType.GUILDLINE_SUMMON_SKILL);
                }
                if (IsToturialPassed(ToturialType.CLICK_ARENA_COUNTADD) && !IsToturialPassed(ToturialType.CLOSE_GUIDE_ARENACOIN))
                {
                    _UpdateToturialProgress(ToturialType.CLOSE_GUIDE_ARENACOIN);
                }
                if (IsToturialPassed(ToturialType.CLICK_BUY_EXP) && !IsToturialPassed(ToturialType.CLOSE_GUIDE_HERO_LEVEL))
                {
                    _UpdateToturialProgress(ToturialType.CLOSE_GUIDE_HERO_LEVEL);
                }
                if (IsToturialPassed(ToturialType.BUY_ENERGY) && !IsToturialPassed(ToturialType.CLOSE_GUIDE_VIPEXP))
                {
                    _UpdateToturialProgress(ToturialType.CLOSE_GUIDE_VIPEXP);
                }
                if (IsToturialPassed(ToturialType.BUY_WINE) && !IsToturialPassed(ToturialType.CLOSE_GUIDE_WARRIORCOIN))
                {
                    _UpdateToturialProgress(ToturialType.CLOSE_GUIDE_WARRIORCOIN);
                }
                if (IsToturialPassed(ToturialType.BACK_TOWN) && !IsToturialPassed(ToturialType.OPEN_COPYREWARD))
                {
                    _UpdateToturialProgress(ToturialType.OPEN_COPYREWARD);
                    _UpdateToturialProgress(ToturialType.CLICK_CLOSE_REWARD);
                }
                // Runs after the back-fill, so the routing decision sees the completed list.
                _ShowToturial();
            }
        }
    }

    /// <summary>
    /// Recycles the pooled panel and removes the same three listeners that OnRegister added.
    /// </summary>
    public override void OnRemove()
    {
        if (_toturial != null)
        {
            Pool.Recycle(_toturial.gameObject);
            _toturial = null;
        }
        ProtocolManager.RemoveListener<PtAction<Get_toturial_processDown>>((int)MethodIdDefine.TOTURIAL_PROCESS_CMD_S2C, _OnUpdateGuild);
        ProtocolManager.RemoveListener<PtAction>((int)MethodIdDefine.COMPLETE_TOTURIAL_CMD_S2C, _OnUpdateToturialProcessComplete);
        ProtocolManager.RemoveListener<PtAction>((int)MethodIdDefine.COVER_TOTURIAL_CMD_S2C, _OnUpdateToturialProcessCover);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(GuideNotes.SHOW_TOTURIAL);
        list.Add(GuideNotes.HIDE_TOTURIAL);
        list.Add(GuideNotes.OVER_TOTURIAL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case GuideNotes.SHOW_TOTURIAL:
                LoadingPanel.HideLoading();
                if (notification.Body is ToturialType)
                {
                    // LEARN_OPRATION is shown step by step using _learnFightStep; once that guide
                    // is passed, further requests are ignored.
                    if ((ToturialType)notification.Body == ToturialType.LEARN_OPRATION)
                    {
                        if (!_IsToturialPassed(ToturialType.LEARN_OPRATION))
                        {
                            _learnFightStep++;
                            _ShowToturial((ToturialType)notification.Body, _learnFightStep);
                        }
                    }
                    else
                    {
                        _ShowToturial((ToturialType)notification.Body);
                    }
                }
                else if (notification.Body is object[])
                {
                    // The body is expected as {type, step}; an element of another type makes the
                    // cast throw.
                    object[] bodys = notification.Body as object[];
                    _ShowToturial((ToturialType)bodys[0], (int)bodys[1]);
                }
                break;
            case GuideNotes.HIDE_TOTURIAL:
                if (_toturial != null && _toturial.gameObject.activeSelf)
                {
                    _toturial.gameObject.SetActive(false);
                }
                break;
            case GuideNotes.OVER_TOTURIAL:
                //一个剧情播放完毕后如果Body有值而且不为空就会设置该剧情通过
                if (notification.Body != null)
                {
                    // The body must be a ToturialType; it is recorded as passed and reported to
                    // the server.
                    _UpdateToturialProgress((ToturialType)notification.Body);
                }
                else//平常剧情中点击跳过都会跳过剧情通过新手指引
                {
                    // The _alert check keeps a second confirmation from opening. It passes the
                    // skip-all overload as a callback, plus one that clears _alert.
                    if (_alert == null)
                    {
                        _alert = Pool.GetUI<Alert>("GUI_Alert", true);
                        _alert.SetAlertInfo(OTManager.Get("toturial_pass"), _UpdateToturialProgress, () => _alert = null);
                    }
                }
                break;
        }
    }
    #endregion

    #region Private Functions

    /// <summary>
    /// A passed guide that cannot be repeated only hides the panel. Otherwise the panel is taken
    /// from the pool on first use, shown when a record exists for this type and step, and hidden
    /// when none does.
    /// </summary>
    void _ShowToturial(ToturialType type, int step = 0)
    {
        Debug.Log("ToturialType" + type + ":step" + step);
        if (_IsToturialPassed(type) && !_canRepeatToturials.Contains(type))
        {
            if (_toturial != null)
                _toturial.gameObject.SetActive(false);
            return;
        }
        if (_toturial == null)
        {
            _toturial = Pool.GetUI<Toturial>("GUI_Toturial");
        }
        var data = _toturial.GetToturialData(type, step);
        if (data != null)
        {
            _toturial.Show(type, step);
            if (!_toturial.gameObject.activeSelf)
                _toturial.gameObject.SetActive(true);
        }
        else
        {
            if (_toturial.gameObject.activeSelf)
                _toturial.gameObject.SetActive(false);
        }
    }

    //检查是否需要播放剧情
    void _ShowToturial()
    {
        // The enum's member count minus one is treated as the total. Example: with 20 names, all
        // guides count as done once 19 are passed.
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            //新手指引已播放完成
            ModuleManager.instance.GotoModule(typeof(TownModule), null, null);
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
        else if (IsToturialPassed(ToturialType.LEARN_OPRATION))
        {
            // The learning fight is done, so the player goes to town while GuideModule stays
            // loaded for later guides.
            ModuleManager.instance.GotoModule(typeof(TownModule), null, null);
        }
        else
        {
            LoginPrepareProgressPanel.Hide();

            //播放第一个剧情
            _EnterLearnFight();
            // The counter is set after the fight load starts, so the next LEARN_OPRATION request
            // shows step 1.
            _learnFightStep = 0;
        }
    }

    /// <summary>
    /// Public entry point used by GuideModule.IsToturialPassed.
    /// </summary>
    public bool IsToturialPassed(ToturialType type)
    {
        return _IsToturialPassed(type);
    }

    bool _IsToturialPassed(ToturialType type)
    {
        return _overToturials.Contains(type);
    }

    void _UpdateToturialProgress(ToturialType type)
    {
        // A guide already in the list is neither added again nor re-sent to the server. The
        // completion check below still runs on every call.
        if (!_overToturials.Contains(type))
        {
            _overToturials.Add(type);
            ProtocolManager.Send<Complete_toturialUp>((int)MethodIdDefine.COMPLETE_TOTURIAL_CMD_C2S, new Complete_toturialUp()
            {
                process = (int)type
            });
        }
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
    }

    /// <summary>
    /// Skip-all path. Every enum value except 9999 is stored locally and sent in one cover request.
    /// The panel is hidden and the skip is recorded, normal game speed is restored, GuideModule is
    /// removed and the player goes to town.
    /// </summary>
    void _UpdateToturialProgress()
    {
        var values = Enum.GetValues(typeof(ToturialType));
        List<int> All = new List<int>();
        foreach (var item in values)
        {
            // Parsing the value's own name returns the same value, so this adds each member's
            // integer.
            All.Add(Convert.ToInt32(Enum.Parse(typeof(ToturialType), item.ToString())));//Enum.Parse(Type enumType, string value)，将字符串转化成枚举
        }
        All.Remove(9999);
        _over = string.Join(",", All.ConvertAll<string>(t => t.ToString()).ToArray());
        PlayerPrefs.SetString(key, _over);
        PlayerPrefs.Save();
        ProtocolManager.Send<Cover_toturialUp>((int)MethodIdDefine.COVER_TOTURIAL_CMD_C2S, new Cover_toturialUp()
        {
            process = All.ToArray()
        });
        if (_toturial != null)
        {
            _toturial.justHide = false;
            if (_toturial.gameObject.activeSelf)
                _toturial.gameObject.SetActive(false);
            _toturial.SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION98);
        }
        // Time.timeScale is set back to 1, so game time runs at normal speed after the skip.
        Time.timeScale = 1;
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        ModuleManager.instance.GotoModule(typeof(TownModule), null, null);
    }

    /// <summary>
    /// Builds replay data from the bundled fight asset and loads its heroes; only when loading
    /// finishes does the callback switch to DotaModule.
    /// </summary>
    void _EnterLearnFight()
    {
        TextAsset assetFightData = Resourcer.Get<TextAsset>("OTHER", LEARN_FIGHT_DATA);
        var data = DotaProxy.BuildReplayMutualDotaData(assetFightData.bytes, false);
        VersionHelper.instance.LoadFlightHero(data, () => ModuleManager.instance.GotoModule(typeof(DotaModule), data, null));
    }
    #endregion
    #region Event Handler
    #endregion
    #region GUI Handler
    #endregion
    /// <summary>
    /// 已经完成的剧情列表
    /// </summary>
    List<ToturialType> _overToturials;

    List<ToturialType> _canRepeatToturials;
}
