/*
 * Runs the book screen's interface in response to PureMVC notifications. When registered, it
 * switches the camera to TOWN and hides every panel. It then creates the battle panel and the
 * battle level panel from the Pool on demand and forwards tutorial and navigation notes to them.
 * Navigation state is shared with BookProxy: the mediator reads its isShowLast and isShowAgain
 * flags and writes back a snapshot of the previous turn. A SHOW_BOOK_AGAIN note hides only the
 * panels that were open, and a later HIDE_BATTLE_PANEL either brings them back and re-enters the
 * stored chapter or quits BookModule, which shows all panels again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BookMediator : Mediator
{
    public static string NAME = "BookMediator";
    /// <summary>
    /// Looked up in the facade on every access; the "as" cast yields null if no BookProxy is
    /// registered under NAME.
    /// </summary>
    public BookProxy proxy
    {
        get
        {
            return Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }

    public BookMediator()
        : base(NAME)
    {
    }

    /// <summary>
    /// Runs when BookModule._Start registers this mediator, so the book always opens on an empty
    /// screen with the town camera.
    /// </summary>
    public override void OnRegister()
    {
        CameraControl.instance.Change(CameraData.Type.TOWN);
        _BookHideAllPanel();
    }

    /// <summary>
    /// 存储用从冒险关卡显示地图的状态的关卡
    /// </summary>
    private Config.BookChapter _bookItemBeforShownAgain;

    /// <summary>
    /// 是否是再次显示地图状态
    /// </summary>
    private bool _isBeShownAgain = false;

    /// <summary>
    /// 再次显示地图之前显示的panel列表
    /// </summary>
    private List<Panel> _shownPanelBeforeShownAgain;

    private BattlePanel _battlePanel = null;

    private BattleLevelPanel _battleLevelPanel = null;

    /// <summary>
    /// Pushes a town UI state that _BookShowAllPanel pops with the same value. Every panel is
    /// flagged justHide in one pass before any panel is deactivated in a second pass; the show
    /// method mirrors this by activating first and clearing the flag last.
    /// </summary>
    public void _BookHideAllPanel()
    {
        SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        Panel.allPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.justHide = true;
            }
        });

        Panel.allPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.gameObject.SetActive(false);
            }
        });
    }

    public void _BookShowAllPanel()
    {
        SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        Panel.allPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.gameObject.SetActive(true);
            }
        });

        Panel.allPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.justHide = false;
            }
        });
    }

    /// <summary>
    /// The battle panel goes back to the Pool. The battle level panel reference is only dropped
    /// here; that panel is recycled only by HIDE_BATTLE_LEVEL_PANEL.
    /// </summary>
    public override void OnRemove()
    {
        if (_battlePanel != null)
        {
            Pool.Recycle(_battlePanel.gameObject);
        }
        _battlePanel = null;

        _battleLevelPanel = null;
    }

    /// <summary>
    /// Names listed here but without a case in HandleNotification, such as BOOK_UPDATE or
    /// BOOK_PAGING, reach its default branch and do nothing.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var result = new List<string>();
        result.Add(BookNotes.BOOK_UPDATE_ORDINARY);
        result.Add(BookNotes.BOOK_UPDATE_ELITE);
        result.Add(BookNotes.BOOK_PAGING);
        result.Add(BookNotes.BOOK_UPDATE);
        result.Add(BookNotes.BOOK_QUIT);
        result.Add("EXTERNAL_ENTER_DOTA_SUCCESS");
        result.Add(BookNotes.SHOW_BOOK_AGAIN);

        result.Add(BookNotes.SHOW_BATTLE_PANEL);
        result.Add(BookNotes.HIDE_BATTLE_PANEL);

        result.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL);
        result.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1);
        result.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2);
        result.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3);
        result.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4);

        result.Add(BookNotes.SHOW_BATTLE_LEVEL_PANEL);
        result.Add(BookNotes.HIDE_BATTLE_LEVEL_PANEL);

        result.Add(BookNotes.SHOW_PRE_CHAPTER);
        result.Add(BookNotes.SHOW_NEXT_CHAPTER);

        result.Add(BookNotes.GOTO_APPOINT_CHAPTER);

        result.Add(BookNotes.GOTO_TURN);

        result.Add(BookNotes.UPDATE_CHAPTER);

        result.Add(BookNotes.STORE_BATTLE_PANEL_INFO);
        return result;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case BookNotes.SHOW_BOOK_AGAIN:
                // A null body keeps whatever chapter was stored before. BookModule.EnterIn sends
                // null when the module was just added, and _HideBattlePanel then quits the module
                // instead of returning to a chapter.
                if (notification.Body != null)
                {
                    _bookItemBeforShownAgain = notification.Body as Config.BookChapter;
                }
                _ShowBookAgain();
                break;

            case BookNotes.SHOW_BATTLE_PANEL:
                // The body must be a boxed DotaType, as sent by BookProxy.GotoCopy; any other body
                // makes the unboxing cast throw.
                _ShowBattlePanel((DotaType)notification.Body);
                break;

            case BookNotes.HIDE_BATTLE_PANEL:

                _HideBattlePanel();
                SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Turn);
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL:
                // Unlike the numbered tutorial cases below, this one checks only the battle panel
                // and not its battleChapterPanel.
                if (_battlePanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1:
                if (_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick1();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2:
                if (_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick2();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3:
                if (_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick3();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4:
                if (_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick4();
                }
                break;

            case BookNotes.SHOW_BATTLE_LEVEL_PANEL:
                // The level panel is created and filled only when none is open, so a second SHOW
                // while one exists does not change its content. A body that is not a BookTurn is
                // passed on as null.
                if (_battleLevelPanel == null)
                {
                    _battleLevelPanel = Pool.GetUI("GUI_BattleLevelPanel").GetComponent<BattleLevelPanel>();
                    _battleLevelPanel.UpdateLevelPanel(notification.Body as Config.BookTurn);
                }

                if (_battlePanel != null)
                {
                    _battlePanel.HideTitle();
                }
                break;

            case BookNotes.HIDE_BATTLE_LEVEL_PANEL:
                if (_battleLevelPanel != null)
                {
                    // Clearing the field lets the next SHOW_BATTLE_LEVEL_PANEL fetch and fill a
                    // fresh panel.
                    Pool.Recycle(_battleLevelPanel.gameObject);
                    _battleLevelPanel = null;
                }

                if (_battlePanel != null)
                {
                    _battlePanel.ShowTitle();
                }
                break;

            case BookNotes.GOTO_APPOINT_CHAPTER:
                if (_battlePanel != null)
                {
                    _battlePanel.Revert();
                }
                break;

            case BookNotes.GOTO_TURN:
                // The body is the two-element array built by BookProxy.GotoTurn(int, ...): a boxed
                // turn id, then a callback that may be null.
                object[] turnInfo = (object[])notification.Body;
                _GotoTurn((int)turnInfo[0], (BattlePanel.IsShowAgain)turnInfo[1]);
                break;

            case BookNotes.UPDATE_CHAPTER:
                // Comes from BookProxy._OnUpdateChapter when BookManager raises its UPDATE_CHAPTER
                // event; this call passes no turn to the panel.
                if (_battleLevelPanel != null)
                {
                    _battleLevelPanel.UpdateLevelPanel();
                }
                break;

            case BookNotes.STORE_BATTLE_PANEL_INFO:
                if (_battlePanel != null)
                {
                    _battlePanel.Store();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 冒险界面跳转
    /// </summary>
    /// <param name="turnId"></param>
    /// <param name="callBack"></param>
    private void _GotoTurn(int turnId, BattlePanel.IsShowAgain callBack)
    {
        UnityEngine.Debug.Log("_GotoTurn");
        CameraControl.instance.Change(CameraData.Type.TOWN);

        if (_battlePanel == null)
        {
            var battlePanel = Pool.GetUI("GUI_BattlePanel");
            _battlePanel = battlePanel.GetComponent<BattlePanel>();
        }

        // Takes the panel's previous turn, arrow type and DotaType before navigating, because the
        // navigation below overwrites them. Example: the panel is on turn 5 and GotoTurn(9, true)
        // arrives; the panel moves to 9 and proxy.lastTurnId becomes 5.
        int lastTurnId = _battlePanel.turnId;
        BattleChapterPanel.ArrowType lastArrowType = _battlePanel.arrowType;
        DotaType lastType = _battlePanel.dotaType;

        //如果显示上一次
        if (proxy.isShowLast)
        {

            // A show-last request is used up here: the panel reverts, the flag is cleared and
            // lastTurnId is zeroed. The isShowAgain block below runs after this and can overwrite
            // that zero.
            _battlePanel.Revert();
            proxy.isShowLast = false;
            proxy.lastTurnId = 0;

        }
        else
        {
            _battlePanel.GotoChapter(turnId, BattleChapterPanel.ArrowType.FINGER, true, callBack);
        }

        //保存用来显示再次显示上一次冒险关卡
        if (proxy.isShowAgain)
        {
            proxy.lastTurnId = lastTurnId;
            proxy.lastArrowType = lastArrowType;
            proxy.lastDotaType = lastType;
        }
    }

    /// <summary>
    /// 显示冒险战斗界面
    /// </summary>
    /// <param name="dotaType"></param>
    private void _ShowBattlePanel(DotaType dotaType)
    {
        CameraControl.instance.Change(CameraData.Type.TOWN);

        // The battle panel is created lazily here and in _GotoTurn; both reuse the same instance
        // until OnRemove or the module quits.
        if (_battlePanel == null)
        {
            var battlePanel = Pool.GetUI("GUI_BattlePanel");
            _battlePanel = battlePanel.GetComponent<BattlePanel>();
        }

        // This path uses the ARROW arrow type, while _GotoTurn uses FINGER.
        _battlePanel.GetCurrentChapter(dotaType, BattleChapterPanel.ArrowType.ARROW, true, null);
    }

    /// <summary>
    /// 隐藏过关界面准备显示主界面
    /// </summary>
    private void _HideBattlePanel()
    {
        //冒险特有状态
        if (_isBeShownAgain == true)
        {
            _HideBookAgain();

            if (_bookItemBeforShownAgain != null)
            {
                proxy.currentChapter = _bookItemBeforShownAgain;
                // GotoTurn(0, false, true) sets isShowLast, so _GotoTurn reverts the battle panel
                // instead of going to turn id 0.
                proxy.GotoTurn(0, false, true, null);
                _bookItemBeforShownAgain = null;
            }
            else
            {
                _QuitBookModule();
            }
        }

        //通用状态
        else
        {
            _QuitBookModule();
        }
    }

    #region 再次显示冒险关卡

    /// <summary>
    /// 提供再次进入相关关卡的接口
    /// </summary>
    private void _ShowBookAgain()
    {
        _isBeShownAgain = true;
        SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);

        // Only panels that are active at this moment, apart from the battle panel, are recorded
        // and hidden. This differs from _BookHideAllPanel, which hides every panel.
        _shownPanelBeforeShownAgain = Panel.allPanels.FindAll(p => p.gameObject.activeSelf && p != _battlePanel);

        _shownPanelBeforeShownAgain.ForEach(p => { p.justHide = true; });

        _shownPanelBeforeShownAgain.ForEach(p => { p.gameObject.SetActive(false); });
    }

    /// <summary>
    /// 隐藏界面准备退出再次显示冒险界面
    /// </summary>
    private void _HideBookAgain()
    {
        // This runs only while _isBeShownAgain is true, and only _ShowBookAgain sets it, so the
        // list filled there exists. Entries that now compare equal to null are logged and dropped
        // before the remaining panels are reactivated.
        SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
        _shownPanelBeforeShownAgain.ForEach(item =>
        {
            if (item == null)
            {
                Log.Error(item);
            }
        });

        _shownPanelBeforeShownAgain.RemoveAll(item =>
        {
            return item == null;
        });
        _shownPanelBeforeShownAgain.ForEach(p => { p.gameObject.SetActive(true); });

        _shownPanelBeforeShownAgain.ForEach(p => { p.justHide = false; });

        _shownPanelBeforeShownAgain = null;
        _isBeShownAgain = false;
    }

    /// <summary>
    /// 退出冒险module
    /// </summary>
    private void _QuitBookModule()
    {
        // Removes BookModule from the ModuleManager and then shows every panel again, popping the
        // state that OnRegister pushed.
        Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(BookModule));
        CameraControl.instance.Change(CameraData.Type.TOWN);
        _BookShowAllPanel();
    }
    #endregion
}
