/*
 * Shows a single login loading bar and runs the setup chain behind it. Static Show takes the panel
 * from the pool into _panel, UpdateProgress forwards each Phase to it, and reporting Phase.Connect
 * starts the coroutines: _InitManagers waits for table version checking and pending sends, then
 * initialises managers; _InitModules registers modules and sends the first requests; _WaitProtocol
 * waits for them and records a failed-login flag; _LoadPlayerBundle enters the game at once or
 * waits in _WaitEnterGame for level bundles. Each step reports the next Phase, moving the bar and
 * its effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using NetProtocol;
using Helper.Config;
using System;
using UIExtensions;

public class LoginPrepareProgressPanel : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key prefix; the highest required bundle level is appended, as in
    /// resource_update_5, and the key holds the version value whose resources for that level
    /// finished loading.
    /// </summary>
    public const string RESOURCE_LEVEL_PREFIX = "resource_update_";
    /// <summary>
    /// Seconds _WaitProtocol waits on pending sends before it marks the login as failed.
    /// </summary>
    public const int LOGIN_TIME_OUT = 30;
    /// <summary>
    /// PlayerPrefs key present while a slow login still has to be reported.
    /// </summary>
    public const string LOGIN_FAILD = "loginFaild";
    /// <summary>
    /// PlayerPrefs key holding "true" on the first completed protocol wait on this device and
    /// "false" on later ones.
    /// </summary>
    public const string FIRST_LOGIN = "firstLogin";

    /// <summary>
    /// Login steps in the order the chain reports them; the member count is the denominator for bar
    /// progress.
    /// </summary>
    public enum Phase
    {
        Connect,
        Manager,
        Module,
        Protocol,
        Game
    }

    const int loadingProgressLength = 600;//进度移动长度

    UISlider _barLoading;
    UILabel _txtLoading;
    GameObject _goFx;
    Vector3 _initFxPos = new Vector3(-300, 0, 0);//特效初始位置

    /// <summary>
    /// Phase count; Awake replaces it with the number of Phase members, which is 5.
    /// </summary>
    int _count = 5;
    /// <summary>
    /// Phases already reported, used to ignore repeats; its count sets how far the bar has moved.
    /// </summary>
    List<Phase> _passedPhase = new List<Phase>();

    /// <summary>
    /// The one shown instance; null while no panel is showing, which makes UpdateProgress and Hide
    /// do nothing.
    /// </summary>
    static LoginPrepareProgressPanel _panel;

    void Awake()
    {
        GetComponent<UIPanel>().depth = 100;
        _count = Enum.GetNames(typeof(Phase)).Length;

        // Finds the slider and the child label named txtLoading; _txtLoading stays null if no
        // label has that name.
        _barLoading = GetComponentInChildren<UISlider>();
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].gameObject.name == "txtLoading")
            {
                _txtLoading = labels[i];
                break;
            }
        }
        // The bar effect is pooled as a child of the slider and starts at _initFxPos, the zero end
        // of the bar.
        _goFx = Pool.Get("barLoading_fx", _barLoading.transform, _initFxPos, Quaternion.identity);
        _barLoading.value = 0;
        _txtLoading.text = OTManager.Get("login_prepare_progress_hint");
    }

    /// <summary>
    /// A repeated phase returns early, so the chain starts once. The bar value is (passed count - 1
    /// + random 0..1) / _count: with Manager as the second phase and a random 0.4 it is (1 + 0.4) /
    /// 5 = 0.28, somewhere inside that phase's fifth of the bar.
    /// </summary>
    void _UpdateContent(Phase phase)
    {
        if (_passedPhase.Contains(phase)) { return; }
        _passedPhase.Add(phase);

        // Only Connect starts the setup chain; later phases are reported from within it.
        if (phase == Phase.Connect) { StartCoroutine(_InitManagers()); }

        _UpdateContent((_passedPhase.Count - 1 + UnityEngine.Random.Range(0.0f, 1.0f)) / _count);
    }

    /// <summary>
    /// Moves the effect along with the bar: x is -300 + value * 600, so 0 puts it at -300 and 1 at
    /// 300.
    /// </summary>
    void _UpdateContent(float value)
    {
        _barLoading.value = value;
        _goFx.transform.localPosition = _initFxPos + Vector3.right * value * loadingProgressLength;
    }

    /// <summary>
    /// Returns the static instance to the pool and clears it so Show can fetch a fresh one.
    /// </summary>
    void _Hide()
    {
        if (_panel == null) { return; }
        Pool.Recycle(_panel.gameObject);
        _panel = null;
    }

    #region Loading Step

    /// <summary>
    /// Runs one frame after Connect is reported. Manager initialisation waits until TPLManager has
    /// checked its version and no protocol send is pending or queued offline, and SaveTplVersion
    /// runs only after that wait.
    /// </summary>
    IEnumerator _InitManagers()
    {
        yield return null;

        TPLManager.instance.Init();

        //保证表格检测以及协议的完整顺序
        while (!TPLManager.instance.isVersionChecked ||
            SenderWatcher.instance.sendCount > 0 || ProtocolManager.instance.offlineSender.existUnsendPkg)
        {
            yield return null;
        }

        TPLManager.instance.SaveTplVersion();

        // Reported before the managers below initialise; all of them run within this one frame.
        UpdateProgress(Phase.Manager);

        PlayerManager.instance.Init();
        ItemManager.instance.Init();

        AnnouncementManager.instance.Init();
        MailManager.instance.Init();
        TaskManager.instance.Init();
        BookManager.instance.Init();
        HornManager.instance.Init();
        PVPManager.instance.Init();
        ShopGoodsManager.instance.Init();

        HeroManager.instance.Init();
        SignInManager.instance.Init();
        SkillTimeManager.instance.Init();
        LotteryGoodsManager.Instance.Init();

        VipIntroductionManager.Instance.Init();
        HeroToStoneManager.Instance.Init();
        ChatManager.instance.Init();

        PlayerPhysicalStrengthManager.Instance.Init();
        MysteryShopTimeManager.Instance.Init();

        ShopBossSpeakManager.Instance.Init();
        ShopProductIdManager.instance.Init();

        EnchantingManager.instance.Init();
        NewActivityManager.instance.Init();
        QTEManager.Instance.Init();
        // One frame passes before Module is reported and module registration starts in its own
        // coroutine.
        yield return null;

        UpdateProgress(Phase.Module);

        StartCoroutine(_InitModules());
    }

    IEnumerator _InitModules()
    {

        //加入额外模块
        ModuleManager.instance.AddAdditionalModule(typeof(SetupModule));
        // Additional modules are registered in this fixed order, following SetupModule above.
        ModuleManager.instance.AddAdditionalModule(typeof(MailModule));
        ModuleManager.instance.AddAdditionalModule(typeof(TaskModule));
        ModuleManager.instance.AddAdditionalModule(typeof(HornMoudule));
        ModuleManager.instance.AddAdditionalModule(typeof(ShopModule));
        ModuleManager.instance.AddAdditionalModule(typeof(BackPackModule));
        ModuleManager.instance.AddAdditionalModule(typeof(EquipmentStrengthenModule));
        ModuleManager.instance.AddAdditionalModule(typeof(HeroModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SignInModule));
        ModuleManager.instance.AddAdditionalModule(typeof(LotteryModule));
        ModuleManager.instance.AddAdditionalModule(typeof(PlayerModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ExpeditionModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ChatMoudule));
        ModuleManager.instance.AddAdditionalModule(typeof(PVPModule));
        ModuleManager.instance.AddAdditionalModule(typeof(ActivityModule));
        ModuleManager.instance.AddAdditionalModule(typeof(EnchantingModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SocialModule));
        ModuleManager.instance.AddAdditionalModule(typeof(NewActivityModule));
        ModuleManager.instance.AddAdditionalModule(typeof(NoticesModule));
        ModuleManager.instance.AddAdditionalModule(typeof(SuperLotteryModule));
        ModuleManager.instance.AddAdditionalModule(typeof(LostQteModule));

        yield return null;
        // Protocol is reported before the requests go out; _WaitProtocol then waits until
        // SenderWatcher and the offline sender have nothing left.
        UpdateProgress(Phase.Protocol);
        _SendInitPts();
        StartCoroutine(_WaitProtocol());
    }

    /// <summary>
    /// _time grows by deltaTime each frame while sends remain; once it passes LOGIN_TIME_OUT the
    /// LOGIN_FAILD key is written, only if absent.
    /// </summary>
    IEnumerator _WaitProtocol()
    {
        float _time = 0;

        while (SenderWatcher.instance.sendCount > 0 || ProtocolManager.instance.offlineSender.existUnsendPkg)
        {
            _time += UnityEngine.Time.deltaTime;
            if (_time > LOGIN_TIME_OUT && !UnityEngine.PlayerPrefs.HasKey(LOGIN_FAILD))
            {
                UnityEngine.PlayerPrefs.SetString(LOGIN_FAILD, "true");
            }
            yield return null;
        }
        // FIRST_LOGIN is "true" only the first time this point is reached on this device, since
        // the key exists afterwards.
        if (!UnityEngine.PlayerPrefs.HasKey(FIRST_LOGIN))
        {
            UnityEngine.PlayerPrefs.SetString(FIRST_LOGIN, "true");
        }
        else
        {
            UnityEngine.PlayerPrefs.SetString(FIRST_LOGIN, "false");
        }

        // A pending failure flag, written now or left from an earlier session, is reported with
        // request 66001: step 3001 when this counts as the first login, 3002 otherwise; the flag
        // is then removed.
        if (UnityEngine.PlayerPrefs.HasKey(LOGIN_FAILD) || _time > LOGIN_TIME_OUT)
        {
            if (UnityEngine.PlayerPrefs.GetString(FIRST_LOGIN) == "true")
            {
                ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp() { step = 3001 });
            }
            else
            {
                ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp() { step = 3002 });
            }
            UnityEngine.PlayerPrefs.DeleteKey(LOGIN_FAILD);
        }
        // A wait that ran past the timeout writes the flag again after reporting, so the next
        // login reports it once more.
        if (_time > LOGIN_TIME_OUT)
        {
            UnityEngine.PlayerPrefs.SetString(LOGIN_FAILD, "true");
        }

        // Game is reported before bundle loading, so the bar's last share is filled before any
        // download wait.
        UpdateProgress(Phase.Game);
        _LoadPlayerBundle();
    }

    /// <summary>
    /// Retries with the same selection as _LoadPlayerBundle, bundles with a level from 1 to the
    /// player's level plus MAIN, loading them again with these same callbacks; nothing is loaded
    /// when the selection is empty.
    /// </summary>
    private void _OnBundleError()
    {
        VersionBundle[] bundles = Array.FindAll(Engine.Instance.versionManager.shouldLoadBundles, (it) => { return (it.level > 0 && it.level <= PlayerManager.me.playerLevel) || it.id == "MAIN"; });
        if (bundles.Length > 0)
        {
            Engine.Instance.bundleManger.Loads(new List<VersionBundle>(bundles), _OnBundleComplete, _OnBundleError);
        }
    }

    /// <summary>
    /// Left empty: completion is found by polling in _WaitEnterGame.
    /// </summary>
    private void _OnBundleComplete()
    {

    }

    /// <summary>
    /// Selects bundles with a level from 1 to the player's level, plus MAIN. level is the highest
    /// of those levels and never below 1: levels 0 for MAIN, 3 and 5 give 5. The version stored
    /// under resource_update_5 is compared with the current version value; if it is at least as
    /// high, loading starts and the game is entered at once, otherwise the panel waits for loaders
    /// to finish.
    /// </summary>
    private void _LoadPlayerBundle()
    {
        VersionBundle[] bundles = Array.FindAll(Engine.Instance.versionManager.shouldLoadBundles, (it) => { return (it.level > 0 && it.level <= PlayerManager.me.playerLevel) || it.id == "MAIN"; });
        if (bundles.Length > 0)
        {
            //需要加载的包里，最大的等级
            int level = 1;
            for (int i = 0; i < bundles.Length; i++)
            {
                if (bundles[i].level > level)
                    level = bundles[i].level;
            }

            //获取资源已经更新到的等级
            int levelVersion = 0;
            if (level > 0 && PlayerPrefs.HasKey(RESOURCE_LEVEL_PREFIX + level))
            {
                levelVersion = PlayerPrefs.GetInt(RESOURCE_LEVEL_PREFIX + level);
            }

            //如果版本资源里现有的配置等级版本号 >= 已经下载的资源中等级对应的版本号， 直接开始游戏
            if (levelVersion >= Engine.Instance.versionManager.version.versionValue)
            {
                Engine.Instance.bundleManger.Loads(new List<VersionBundle>(bundles), _OnBundleComplete, _OnBundleError);
                _EnterGame();
            }
            else
            {
                Engine.Instance.bundleManger.Loads(new List<VersionBundle>(bundles), _OnBundleComplete, _OnBundleError);
                StartCoroutine(_WaitEnterGame(level));
            }
        }
        else
        {
            // No matching bundle means nothing to wait for.
            _EnterGame();
        }

    }

    /// <summary>
    /// Fills the bar, then every 0.2 seconds sets it to the size-weighted progress until every
    /// loader reports done, so the bar drops back to the real loaded fraction.
    /// </summary>
    IEnumerator _WaitEnterGame(int level)
    {
        _UpdateContent(1f);
        yield return null;

        // Localised text built with the level number; the appended percent uses the P1 format, one
        // decimal place.
        string update_level_resources = OTManager.Get("update_level_resources", level.ToString());
        float progress = 0;
        _txtLoading.text = update_level_resources + string.Format("{0:P1}", progress);

        while (!_IsAllLoaded())
        {
            progress = _GetProcess();
            _UpdateContent(progress);
            _txtLoading.text = update_level_resources + " " + string.Format("{0:P1}", progress);
            yield return new WaitForSeconds(0.2f);
        }
        if (GameConfig.instance.hasToturial)
        {
            SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.enterServer);
        }
        _txtLoading.text = update_level_resources + "100.0%";

        var loaders = Engine.Instance.bundleManger.GetAllBundleLoader();

        // Storing the current version under this level's key lets the next login with the same
        // level and version skip this wait.
        PlayerPrefs.SetInt(RESOURCE_LEVEL_PREFIX + level, Engine.Instance.versionManager.version.versionValue);
        // When MAIN is among the bundles it is unloaded with true, and its url and level are kept
        // in PlayerPrefs.
        var main = Array.Find(Engine.Instance.versionManager.shouldLoadBundles, (it) => { return it.id == "MAIN"; });
        if (main != null)
        {
            Engine.Instance.bundleManger.Unload(main.id, true);//因为MAIN资源一定会被加载
            PlayerPrefs.SetString("zszb_resource_main_url", main.url);
            PlayerPrefs.SetInt("zszb_resource_main_version", main.level);
        }
        yield return null;
        _EnterGame();
    }

    /// <summary>
    /// Does not hide the panel. With the tutorial flag set it only registers GuideModule; otherwise
    /// it switches to TownModule.
    /// </summary>
    private void _EnterGame()
    {
        PingManager.instance.Init();
        _UpdateContent(1f);
        if (GameConfig.instance.hasToturial)
        {
            ModuleManager.instance.AddAdditionalModule(typeof(GuideModule));
        }
        else
        {
            Basic.Managers.ModuleManager.instance.GotoModule(typeof(TownModule), null);
        }
    }

    #endregion

    #region Loading Check

    /// <summary>
    /// Checks every loader the bundle manager holds, not only the selected bundles; with no loaders
    /// it returns true.
    /// </summary>
    bool _IsAllLoaded()
    {
        var loaders = Engine.Instance.bundleManger.GetAllBundleLoader();
        foreach (var item in loaders.Values)
        {
            if (!item.isLoadComplete)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Weights progress by bundle size over the same level selection: sizes 100 and 300 at progress
    /// 1.0 and 0.5 give (100 + 150) / 400 = 0.625. With a total size of 0 it returns 0.
    /// </summary>
    float _GetProcess()
    {
        var loaders = Engine.Instance.bundleManger.GetAllBundleLoader();
        uint size = 0;
        float load_size = 0;
        foreach (var item in loaders.Values)
        {
            if ((item.versionBundle.level > 0 && item.versionBundle.level <= PlayerManager.me.playerLevel) || item.versionBundle.id == "MAIN")
            {
                size += item.versionBundle.size;
                load_size += item.versionBundle.size * item.GetProgress();
            }
        }
        return size > 0 ? (load_size / size) : 0f;
    }

    #endregion

    #region Static

    public static bool isShowing
    {
        get { return _panel != null; }
    }

    /// <summary>
    /// Does nothing while a panel is already showing, so at most one instance is stored.
    /// </summary>
    public static void Show()
    {
        if (_panel != null) { return; }
        _panel = Pool.GetUI<LoginPrepareProgressPanel>("GUI_LoginPrepareProgressPanel");
    }

    /// <summary>
    /// Ignored while no panel is showing, so Connect must be reported after Show or the setup chain
    /// never starts.
    /// </summary>
    public static void UpdateProgress(Phase phase)
    {
        if (_panel == null) { return; }
        _panel._UpdateContent(phase);
    }

    public static void Hide()
    {
        if (_panel == null) { return; }
        _panel._Hide();
    }

    #endregion
    //原步骤拉取

    void _SendInitPtsOld()
    {
        ProtocolManager.instance.SendMessage(10006, null);
        ProtocolManager.instance.SendMessage(64016, null);
        ProtocolManager.instance.SendMessage(13107, null);
        ProtocolManager.instance.SendMessage(13001, null);
        ProtocolManager.instance.SendMessage(31001, null);
        ProtocolManager.instance.SendMessage(64012, null);
        ProtocolManager.instance.SendMessage(15510, null);
        ProtocolManager.instance.SendMessage(64001, null);
        ProtocolManager.instance.SendMessage(12900, new NetProtocol.Get_copy_dataUp() { type = 1 });
        ProtocolManager.instance.SendMessage(12900, new NetProtocol.Get_copy_dataUp() { type = 2 });
        ProtocolManager.instance.SendMessage(10005, null);
        // One 27000 request per chapter in the Activity group, typed by that chapter's activity
        // type cast to byte.
        foreach (var item in BookManager.instance.chapters.Find(item => item.type == DotaType.Activity).chapters)
        {
            ProtocolManager.Send(27000, new NetProtocol.Get_copy_active_dataUp() { type_id = (byte)item.chapter.activityType });
        }
        ProtocolManager.instance.SendMessage(64004, new Update_teamUp() { hero_id = new int[] { 1, 2, 3 } });
        ProtocolManager.instance.SendMessage(36000, null);
        ProtocolManager.Send(37005, null);
        ProtocolManager.instance.SendMessage(19004, null);
        ProtocolManager.instance.SendMessage(17002, null);
        ProtocolManager.instance.SendMessage(14000, null);
        ProtocolManager.instance.SendMessage(30000, null);
        ProtocolManager.instance.SendMessage(30040, null);
        ProtocolManager.instance.SendMessage(15514, null);
        ProtocolManager.instance.SendMessage(23001, null);
        ProtocolManager.instance.SendMessage(27004, null);
        ProtocolManager.instance.SendMessage(35001, null);
    }




    /// <summary>
    /// 修改后，尽早拉取需要拉取的协议
    /// 减少登录界面转圈转得很久的时间和为之后走进度条的难度
    /// </summary>
    /// 
    void _SendInitPts()
    {
        // Sends the shorter set of startup requests; 12900 goes twice with type 1 and 2, and the
        // team update lists hero ids 1, 2 and 3. _WaitProtocol then waits while SenderWatcher
        // counts any of them as pending.
        ProtocolManager.instance.SendMessage(10006, null);
        ProtocolManager.instance.SendMessage(64016, null);
        ProtocolManager.instance.SendMessage(13107, null);
        ProtocolManager.instance.SendMessage(13001, null);
        ProtocolManager.instance.SendMessage(31001, null);
        ProtocolManager.instance.SendMessage(64012, null);
        ProtocolManager.instance.SendMessage(15510, null);
        ProtocolManager.instance.SendMessage(64001, null);

        ProtocolManager.instance.SendMessage(12900, new NetProtocol.Get_copy_dataUp() { type = 1 });
        ProtocolManager.instance.SendMessage(12900, new NetProtocol.Get_copy_dataUp() { type = 2 });

        ProtocolManager.instance.SendMessage(64004, new Update_teamUp() { hero_id = new int[] { 1, 2, 3 } });
        ProtocolManager.instance.SendMessage(17002, null);
        ProtocolManager.instance.SendMessage(28006, null);
    }
}
