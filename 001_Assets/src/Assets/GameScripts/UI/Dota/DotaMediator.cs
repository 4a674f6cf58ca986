/*
 * Mediates the battle screen. DOTA_INIT builds the scene, the battle UI and, outside the
 * simulator, the saved tutorial record. Later notifications swap backgrounds between opponents,
 * flash pickup counters, open and close the QTE panel, show tutorial steps and open the
 * end-of-replay screens. _EnterChangeScene hides the other visible fixed-depth panels and
 * subscribes to the static HeroAction pause events. _ExitChangeScene, called from OnRemove, undoes
 * both, but only if entry ran, as tracked by _isEnterSuccess. While a hero action pauses, the
 * background's particles and animations are frozen behind a mask, and they resume once no pause
 * remains.
 */
using JsonFx.Json;
using Basic;
using Basic.Managers.Helper;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System;
using Basic.Managers;

public class DotaMediator : Mediator
{
    public const string KEY_PREFIX = "ZSZB_BATTLE_TOTURIAL_";

    public static string NAME = "DotaMediator";

    List<string> _battleToturilRecord;

    List<Panel> _enterShownPanels;

    DotaScene _scene;

    DotaUI _dotaUI;

    QtePanel _qteUI;

    bool _isQte;

    bool _isEnterSuccess = false;

    BattleToturial _battleToturialPanel;

    /// <summary>
    /// PlayerPrefs key for the passed-tutorial record: the prefix, then the game server number, an
    /// underscore and the player id, so each account on each server keeps its own list.
    /// </summary>
    string key
    {
        get
        {
            return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId;
        }
    }

    /// <summary>
    /// Looked up on every access, so it returns whichever proxy is registered under DotaProxy.NAME
    /// at that moment, and null if none is or it is not a DotaProxy.
    /// </summary>
    public DotaProxy proxy
    {
        get
        {
            return Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }

    public DotaScene scene
    {
        get
        {
            return _scene;
        }
    }

    public DotaUI dotaUI
    {
        get
        {
            return _dotaUI;
        }
    }

    public QtePanel qteUI
    {
        get
        {
            return _qteUI;
        }
    }

    public DotaMediator() : base(NAME)
    {
    }

    /// <summary>
    /// Nothing is built at registration; the scene and UI are created only when DOTA_INIT arrives.
    /// </summary>
    public override void OnRegister()
    {

    }

    /// <summary>
    /// Returns early while HeroAction.isAnyPausing is still set, so the background resumes only
    /// when no pause remains active.
    /// </summary>
    private void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (HeroAction.isAnyPausing)
            return;

        if (_scene.bg != null)
        {
            _scene.mask.gameObject.SetActive(false);
            ParticleSystem[] ps = _scene.bg.GetComponentsInChildren<ParticleSystem>();
            // Only particle systems that are paused are restarted; ones that were stopped stay
            // stopped.
            foreach (ParticleSystem p in ps)
                if (p.isPaused)
                    p.Play();
            Animation[] anims = _scene.bg.GetComponentsInChildren<Animation>();
            foreach (Animation a in anims)
                a.enabled = true;
            // The true argument includes inactive children, so UV animations on inactive objects
            // are re-enabled as well.
            UVAnimCtrl[] uvAnims = _scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);
            foreach (UVAnimCtrl a in uvAnims)
                a.isEnable = true;
        }
    }

    /// <summary>
    /// Shows the mask and freezes the background: playing particle systems pause, Animation
    /// components are disabled and UV animations on active objects stop.
    /// </summary>
    private void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (_scene.bg != null)
        {
            _scene.mask.gameObject.SetActive(true);
            ParticleSystem[] ps = _scene.bg.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem p in ps)
                if (p.isPlaying)
                    p.Pause();
            Animation[] anims = _scene.bg.GetComponentsInChildren<Animation>();
            foreach (Animation a in anims)
                a.enabled = false;
            UVAnimCtrl[] uvAnims = _scene.bg.GetComponentsInChildren<UVAnimCtrl>();
            foreach (UVAnimCtrl a in uvAnims)
                a.isEnable = false;
        }
    }

    /// <summary>
    /// Collects the active fixed-depth panels except the battle tutorial. All of them are marked
    /// justHide before any is deactivated, and the list is kept for _ShowEnterPanels.
    /// </summary>
    private void _HideEnterPanels()
    {
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll((p) =>
        {
            return p != null &&
            p.gameObject.activeSelf &&
            !(p is BattleToturial);
        });
        _enterShownPanels.ForEach(p =>
        {
            p.justHide = true;
        });
        _enterShownPanels.ForEach(p =>
        {
            p.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Reactivates the stored panels first and then clears justHide, skipping null entries, and
    /// finally drops the list. Relies on _HideEnterPanels having filled it.
    /// </summary>
    private void _ShowEnterPanels()
    {
        _enterShownPanels.ForEach(p =>
        {
            if (p != null)
                p.gameObject.SetActive(true);
        });
        _enterShownPanels.ForEach(p =>
        {
            if (p != null)
                p.justHide = false;
        });
        _enterShownPanels = null;
    }

    public override void OnRemove()
    {
        // Removing the mediator tears down what _EnterChangeScene set up; the guard inside makes
        // this do nothing if DOTA_INIT never arrived.
        _ExitChangeScene();
    }

    /// <summary>
    /// Removes dropped items, returns the battle UI and tutorial panel to the pool and clears audio
    /// speaker three and DisplayManager. Each pooled piece is recycled only if it is still held, so
    /// a second call skips them.
    /// </summary>
    void _ClearDotaSenceUI()
    {
        ItemRewardDroper.RemoveAll();
        if (_dotaUI != null)
        {
            Pool.Recycle(_dotaUI.gameObject);
            _dotaUI = null;
        }
        if (_battleToturialPanel != null)
        {
            _battleToturialPanel.justHide = false;
            Pool.Recycle(_battleToturialPanel.gameObject);
            _battleToturialPanel = null;
        }
        Audio.StopThree();
        DisplayManager.instance.Clear();
    }

    /// <summary>
    /// Loads proxy.currentBg under the scene's background container. A '-' in the name marks a
    /// mirrored background: leading dashes are trimmed for the pool lookup and the x scale becomes
    /// -1. For example, "-cave" loads "cave" flipped horizontally.
    /// </summary>
    void _ChangeScene()
    {
        GameObject bg = Pool.Get(proxy.currentBg.TrimStart('-'), _scene.bgContainer, "DOTABG");
        if (proxy.currentBg.Contains("-"))
        {
            bg.transform.localScale = new Vector3(-1, 1, 1);
        }
        if (proxy.currentMusic != null)
            Audio.PlaySpeakerThree(proxy.currentMusic, true);

        // UV animations on the old background, inactive ones included, are re-enabled before it
        // goes back to the pool, so a background swapped out during a pause is not stored frozen.
        if (_scene.bg != null)
        {
            UVAnimCtrl[] uvAnims = _scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);
            foreach (UVAnimCtrl a in uvAnims)
                a.isEnable = true;
            Pool.Recycle(_scene.bg);
        }
        // The old background is recycled either way, but _scene.bg is replaced only when the pool
        // returned an object.
        if (bg != null)
        {
            _scene.bg = bg;
        }

        // Requires _dotaUI, which _InitScene creates before its first call here.
        _dotaUI.ShowHeroBar();
        _dotaUI.SetTurnCount();
    }

    void _EnterChangeScene()
    {
        // Set first so that _ExitChangeScene undoes this setup when the mediator is removed.
        _isEnterSuccess = true;

        // Starts empty so that lookups and the OVER_DOTA_TOTURIAL append have a list even in the
        // simulator or with no saved record.
        _battleToturilRecord = new List<string>();

        CameraControl.instance.Change(CameraData.Type.DotaPos);

        _HideEnterPanels();

        _scene = GameScene.instance.dotaScene.GetComponent<DotaScene>();

        _scene.mask.gameObject.SetActive(false);

        DotaQteCameraControl.instance.gameObject.SetActive(true);

        DotaQteCameraControl.instance.SetQteTransform(_scene.qteTransform);

        // Outside the simulator, the comma-separated record is loaded from PlayerPrefs and a
        // tutorial panel is fetched and kept hidden. An empty or missing string leaves the list
        // empty.
        if (!GameConfig.ISSIMULATOR)
        {
            string str = PlayerPrefs.GetString(key, null);
            if (!string.IsNullOrEmpty(str))
            {
                string[] records = str.Split(',');
                _battleToturilRecord = new List<string>(Array.ConvertAll(records, (string s) =>
                {
                    return s;
                }));
            }

            if (_battleToturialPanel == null)
            {
                _battleToturialPanel = Pool.GetUI("GUI_BattleToturial").GetComponent<BattleToturial>();
                _battleToturialPanel.gameObject.SetActive(false);
            }
        }

        // The same handlers are removed in _ExitChangeScene. The delegates compare equal by target
        // and method, so the -= there detaches these subscriptions.
        HeroAction.beforeAnyPause += new HeroAction.HeroActionDetailedEventHandler(this.HeroAction_beforeAnyPause);
        HeroAction.afterAnyPause += new HeroAction.HeroActionDetailedEventHandler(this.HeroAction_afterAnyPause);
    }

    void _ExitChangeScene()
    {
        // Without a prior entry, _scene is null and the recycle below would fail.
        if (!_isEnterSuccess)
            return;

        _battleToturilRecord = null;

        HeroAction.beforeAnyPause -= new HeroAction.HeroActionDetailedEventHandler(this.HeroAction_beforeAnyPause);
        HeroAction.afterAnyPause -= new HeroAction.HeroActionDetailedEventHandler(this.HeroAction_afterAnyPause);

        // The background is recycled while _scene is still set; _scene is cleared only afterwards.
        Pool.Recycle(_scene.bg);
        _scene.bg = null;
        _scene = null;

        DotaQteCameraControl.instance.gameObject.SetActive(false);

        if (_battleToturialPanel != null)
        {
            _battleToturialPanel.justHide = false;
            Pool.Recycle(_battleToturialPanel.gameObject);
            _battleToturialPanel = null;
        }

        // Restores the panels hidden on entry last, after the battle objects are released.
        _ShowEnterPanels();
    }

    /// <summary>
    /// Order matters: _EnterChangeScene sets _scene, and the DotaUI is created before _ChangeScene,
    /// which uses both.
    /// </summary>
    void _InitScene()
    {
        UICamera.disableTouch = false;
        if (ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)))
        {
            ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
        }
        _EnterChangeScene();
        GameObject dotaUI = Pool.GetUI("GUI_DotaUI");
        _dotaUI = dotaUI.GetComponent<DotaUI>();
        _dotaUI.InitHeroes();
        _dotaUI.SetTurnCount();
        _ChangeScene();

        // For a replay of type 99, the opponent tutorial is requested after a 0.1 second delay.
        if (proxy.data.type == DotaType.Replay && proxy.data.replayData.type == 99)
        {
            Engine.Instance.DoAfter(0.1f, () =>
            {
                SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.ToturialOpp, 0 });
            });
        }
    }

    /// <summary>
    /// Names the notifications HandleNotification reacts to; a name missing here never reaches that
    /// switch.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();

        list.Add("DOTA_INIT");
        list.Add("DOTA_NEXT_OPP");
        list.Add("DOTA_REPLAY_OVER");
        list.Add("DOTA_GOON_TIP");
        list.Add("DOTA_UPDATE_PICKUP");
        list.Add("DOTA_CLEAR_UI");
        list.Add("DOTA_SET_ENERGY_AND_BLOOD_DISABLE");
        list.Add("DOTA_HIDE_NO_NEED_COMPONENT");
        list.Add("DOTA_SHOW_NO_NEED_COMPONENT");
        list.Add("DOTA_PICK_ALL");

        list.Add("SHOW_DOTA_TOTURIAL");
        list.Add("HIDE_DOTA_TOTURIAL");
        list.Add("OVER_DOTA_TOTURIAL");

        list.Add("DOTA_HIDE_HERO_PHOTO");
        list.Add("DOTA_SHOW_HERO_PHOTO");


        list.Add("SHOW_QTE_PANEL");
        list.Add("HIDE_QTE_PANEL");
        list.Add("SET_QTE_BUTTON_POSITION");
        list.Add("QTE_BUTTION_CLICK_FINISH");
        list.Add("FIGHT_QUICK_MATCH_REPLAY_OVER");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "DOTA_INIT":
                _InitScene();
                break;
            case "DOTA_NEXT_OPP":
                // The scene swap and the energy turnover are scheduled 0.2 seconds out, the same
                // value passed to the fade, so they run behind it.
                AutoFade.FadeInOut(0.2f, 0.2f, Color.black);
                Engine.Instance.DoAfter(0.2f, _ChangeScene);
                Engine.Instance.DoAfter(0.2f, _dotaUI.TurnOverEnergyAndEnergyChange);
                break;
            case "DOTA_REPLAY_OVER":
                // Replays of type 99 skip the record panel, clear the battle UI and go straight to
                // TownModule.
                if (proxy.data.replayData.type != 99)
                {
                    Facade.SendNotification("DOTA_SET_ENERGY_AND_BLOOD_DISABLE");
                    Pool.GetUI<FightRecordPanel>("GUI_FightRecordPanel").UpdateContent(proxy.data);
                }
                else
                {
                    _ClearDotaSenceUI();
                    ModuleManager.instance.GotoModule(typeof(TownModule));
                }
                break;
            case "DOTA_GOON_TIP":
                {
                    // proxy.order 0 maps to TurnMy0 and 1 to TurnMy1; any other value uses
                    // TurnEnd. The matching step-1 tutorial is requested, then all drops are
                    // picked up.
                    AppearTime appearTime = AppearTime.TurnEnd;
                    switch (proxy.order)
                    {
                        case 0:
                            appearTime = AppearTime.TurnMy0;
                            break;
                        case 1:
                            appearTime = AppearTime.TurnMy1;
                            break;
                    }
                    object[] data = new object[] { appearTime, 1 };
                    SendNotification("SHOW_DOTA_TOTURIAL", data);
                }
                _dotaUI.PickAll();
                break;
            case "DOTA_UPDATE_PICKUP":
                // The body is a boxed int read as PickUpType. Goods and Gold flash a light circle
                // at their counter; other types only refresh the counts.
                switch ((PickUpType)(int)notification.Body)
                {
                    case PickUpType.Goods:
                        Pool.Get("GUI_LightCircle", dotaUI.itemCountPos); ;
                        break;
                    case PickUpType.Gold:
                        Pool.Get("GUI_LightCircle", dotaUI.coinCountPos); ;
                        break;
                }
                _dotaUI.UpdatePickup();
                break;
            case "DOTA_CLEAR_UI":
                _ClearDotaSenceUI();
                break;
            case "DOTA_SET_ENERGY_AND_BLOOD_DISABLE":
                if (_dotaUI != null)
                    _dotaUI.SetHeroEnergyAndBloodDisable();
                break;
            case "DOTA_PICK_ALL":
                ItemRewardDroper.PickUpAll();
                break;
            case "DOTA_HIDE_NO_NEED_COMPONENT":
                _isQte = (bool)notification.Body;
                if (_dotaUI != null)
                    _dotaUI.ShowNoNeedComponent(false, _isQte);
                break;
            case "DOTA_SHOW_NO_NEED_COMPONENT":
                _isQte = (bool)notification.Body;
                if (_dotaUI != null)
                    _dotaUI.ShowNoNeedComponent(true, _isQte);
                break;
            case "DOTA_HIDE_HERO_PHOTO":
                if (_dotaUI != null)
                    _dotaUI.SetHeroPhoto(false);
                break;
            case "DOTA_SHOW_HERO_PHOTO":
                if (_dotaUI != null)
                    _dotaUI.SetHeroPhoto(true);
                break;
            case "SHOW_DOTA_TOTURIAL":
                // The body must be an object[] of {AppearTime, int}. The panel is shown only when
                // the tutorial data has an entry for this battle id, time and step; otherwise it
                // is hidden.
                if (_battleToturialPanel == null)
                {
                    _battleToturialPanel = Pool.GetUI("GUI_BattleToturial").GetComponent<BattleToturial>();
                }
                object[] datas = notification.Body as object[];
                if (_battleToturialPanel.GetToturialData(proxy.data.id, (AppearTime)datas[0], (int)datas[1]) != null)
                {
                    _battleToturialPanel.gameObject.SetActive(true);
                    _battleToturialPanel.Show(proxy.data.id, (AppearTime)datas[0], (int)datas[1]);
                }
                else
                    _battleToturialPanel.gameObject.SetActive(false);
                break;
            case "HIDE_DOTA_TOTURIAL":
                if (_battleToturialPanel != null && _battleToturialPanel.gameObject.activeSelf)
                {
                    _battleToturialPanel.gameObject.SetActive(false);
                }
                break;
            case "OVER_DOTA_TOTURIAL":
                {
                    // Appends turnID followed by the numeric appearTime, then joins the list with
                    // commas. For example, turn 3 at appearTime 2 added to ["11"] gives "11,32".
                    // The string and its key go to the proxy, and the panel is released.
                    _battleToturilRecord.Add(_battleToturialPanel.CurrentData.turnID.ToString() + ((int)_battleToturialPanel.CurrentData.appearTime).ToString());
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < _battleToturilRecord.Count; i++)
                    {
                        sb.Append(_battleToturilRecord[i]);
                        if (i != _battleToturilRecord.Count - 1)
                            sb.Append(",");
                    }
                    proxy.battleRecord = sb.ToString();
                    proxy.battleRecordKey = key;
                    Pool.Recycle(_battleToturialPanel.gameObject);
                    _battleToturialPanel = null;
                }
                break;
            case "SHOW_QTE_PANEL":
                // Only one QTE panel is created; repeated show requests keep the existing one.
                if (_qteUI == null)
                {
                    _qteUI = Pool.GetUI<QtePanel>("GUI_QtePanel");
                }
                break;
            case "HIDE_QTE_PANEL":
                if (_qteUI != null)
                {
                    Pool.Recycle(_qteUI.gameObject);
                    _qteUI = null;
                }
                break;
            case "SET_QTE_BUTTON_POSITION":
                if (_qteUI != null)
                {
                    // Position changes are ignored while no QTE panel is open.
                    Debug.Log("----------------- send Qte Pos ");
                    Vector3 pos = (Vector3)notification.Body;
                    _qteUI.SetBtnPosition(pos);
                }
                break;
            case "QTE_BUTTION_CLICK_FINISH":
                if (_qteUI != null)
                {
                    _qteUI.OnClickFinish();
                }
                break;
            case "FIGHT_QUICK_MATCH_REPLAY_OVER":
                _OnQuickMatchReplayOver();
                break;
        }
    }

    /// <summary>
    /// Builds the id the same way as OVER_DOTA_TOTURIAL, turnID then the numeric appearTime, and
    /// looks it up in the record.
    /// </summary>
    bool _IsToturialPassed(int turnId, AppearTime appearTime)
    {
        return _battleToturilRecord.Contains(turnId.ToString() + ((int)appearTime).ToString());
    }

    public bool IsToturialPassed(int turnId, AppearTime appearTime)
    {
        return _IsToturialPassed(turnId, appearTime);
    }

    /// <summary>
    /// After clearing the battle UI, a win opens the reward screen with the count of the first
    /// reward of type 2, or 0 if there is none or no reward list. A loss opens the fail panel.
    /// </summary>
    void _OnQuickMatchReplayOver()
    {
        _ClearDotaSenceUI();
        if (proxy.isWin)
        {
            CopyDotaReward reward = Pool.GetUI<CopyDotaReward>("GUI_CopyReward");
            if (proxy.data.rewards != null)
            {
                MutualDotaData.DotaReward r = proxy.data.rewards.Find(it => { return it.type == 2; });
                if (r != null)
                    reward.UpdateContent(0, proxy.data, r.count);
                else
                    reward.UpdateContent(0, proxy.data, 0);
            }
            else
                reward.UpdateContent(0, proxy.data, 0);
        }
        else
        {
            Pool.GetUI("GUI_CopyFail");
        }
    }
}
