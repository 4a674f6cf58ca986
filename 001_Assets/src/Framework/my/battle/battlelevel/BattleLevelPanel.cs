/*
 * Shows the detail panel for one book turn on top of BaseBattleLevelPanel. _Init wires the wipe,
 * wipe-10 and elite-reset buttons and listens to BookManager's "UPDATE_CHAPTER" so any chapter
 * update redraws the panel; _Dispose removes them before calling the base. A redraw runs the base
 * refresh, then the wipe widgets, then the turn status, all worked out from _bookTurn, its
 * Turn_data, the player's VIP level and the VIP templates. Fighting checks stamina and the elite
 * daily cap, then opens the formation module with FightDelegate as its confirm step. Wipes go out
 * as "BOOK_WIPE_COPY" notifications, and elite resets as protocol 12905 after a diamond check.
 */
using Basic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Linq;
using UnityEngine;

public class BattleLevelPanel : BaseBattleLevelPanel
{
    private Layout_BattleLevelPanel _mLayout = null;
    /// <summary>
    /// The initial 4 is replaced in _Init and on each wipe-10 click by the VIP level of the first
    /// template with can_wipe_ten_times == 1. At least one such template must exist, or Array.Find
    /// yields null.
    /// </summary>
    private int WIPE10_VIP_LEVEL = 4;   // vip 扫荡10次
    public const int WIPE_VIP_LEVEL = 0;   // vip 扫荡（文本显示用）
    /// <summary>
    /// The wipe controls appear only for turns cleared with at least this many stars.
    /// </summary>
    public const int WIPE_STAR_LEVEL = 3;  // 星级 扫荡
    public const int INIT_LEVEL = 2;       // 显示几次悬停扫荡按钮
    /// <summary>
    /// Upper bound on how many normal-turn wipes one wipe-10 request and its label use.
    /// </summary>
    public const int MAX_WIPE_TIME = 10;
    public const int ELITE_MAX_WIPE_TIME = 3;
    private Layout_BattleLevelPanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_BattleLevelPanel>();
            return _mLayout;
        }
    }

    public UIButton btnWebClose
    {
        get { return _layout.btnWebClose; }
    }

    public UIButton btnWipe
    {
        get { return _layout.btnWipe; }
    }

    public UIButton btnWipe10
    {
        get { return _layout.btnWipe10; }
    }

    public UIButton btnAddEliteTime
    {
        get { return _layout.btnAddEliteTime; }
    }


    public UISprite spWipe
    {
        get { return _layout.spWipe; }
    }

    public UISprite spWipe10
    {
        get { return _layout.spWipe10; }
    }

    public GameObject goWipeParent
    {
        get { return _layout.goWipeParent; }
    }

    public GameObject goRemainWipeTimesParent
    {
        get { return _layout.goRemainWipeTimesParent; }
    }

    public UILabel txtWipeCount
    {
        get { return _layout.txtWipeCount; }
    }

    public UILabel txtRemainWipeTimes
    {
        get { return _layout.txtRemainWipeTimes; }
    }

    public UILabel txtEliteRemainTimes
    {
        get { return _layout.txtEliteRemainTimes; }
    }

    public GameObject goEliteEnterCount
    {
        get { return _layout.goEliteEnterCount; }
    }

    public float scale
    {
        get { return _layout.scale; }
    }

	/// <summary>
	/// Starts with every optional widget hidden and every label empty. btnWebClose is the only
	/// widget checked for absence; the others must be assigned in the layout.
	/// </summary>
	protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(btnWipe).onClick += _OnClickWipe;
        Pool.GetComponent<UIEventListener>(btnWipe10).onClick += _OnClickWipe10;
        Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick += _OnClickAddEliteTime;
        EventManager.AddListener(BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);
        spWipe.color = PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL ? Color.white : Color.gray;
        WIPE10_VIP_LEVEL = Array.Find(TPLManager.instance.vipTplItems, item => item.can_wipe_ten_times == 1).vip_level;
        if(btnWebClose) btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
        goWipeParent.SetActive(false);
        goRemainWipeTimesParent.SetActive(false);
        goEliteEnterCount.SetActive(false);
        btnAddEliteTime.gameObject.SetActive(false);
        txtWipeCount.text = String.Empty;
        txtRemainWipeTimes.text = String.Empty;
        txtEliteRemainTimes.text = String.Empty;
	}


    /// <summary>
    /// The handler can fire before a turn is assigned; UpdateLevelPanel guards for that.
    /// </summary>
    private void _OnLevelUpdata(params object[] args)
    {
        UpdateLevelPanel();
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnWipe).onClick -= _OnClickWipe;
        Pool.GetComponent<UIEventListener>(btnWipe10).onClick -= _OnClickWipe10;
        Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick -= _OnClickAddEliteTime;
        EventManager.RemoveListener(BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);
        base._Dispose();
    }

    private void _OnClickAddEliteTime(GameObject go)
    {
        Audio.PlayClickOk();
        Turn_data turnData = BookManager.instance.GetTurnData(_bookTurn);
        // vipTplItems is indexed by VIP level, so the array position must equal the level.
        // turnData is not null-checked here; the button is only shown by _UpdateWipeStatus when
        // Turn_data exists.
        if (turnData.break_times_today >= TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].reset_elite_times)
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
            alert.ShowDiamondNotEnough(OTManager.Get("copy_elite_trun_reset_times_out"));
        }
        else
        {
            Log.Debug("turnData.break_times_today" + turnData.break_times_today);
            ShowResetEliteLevel(_bookTurn, turnData);
        }
    }

    private void ShowResetEliteLevel(Config.BookTurn turn, Turn_data turnData)
    {
        Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
        // The price shown is for the next reset: after 2 resets today, GetEliteBreakDiamond(3) is
        // quoted alongside the count 2.
        alert.SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips",new []{BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today+1).ToString(),turnData.break_times_today.ToString()}),
            delegate
            {
                //只检查金钱可不可以
                if (PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today+1))
                {
                    // Diamonds are checked again when the player confirms, using the turnData
                    // captured when the dialog opened.
                    ProtocolManager.Send(12905, new Reset_Elite_Wipe_TimeUp() { turn_id = turn.id, type = (byte)turn.type });
                }
                else
                {
		       		Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough();
                }
            });
    }


    public void UpdateLevelPanel()
    {
        if(_bookTurn != null)
            _UpdateLevelPanel();
    }

    protected override void _UpdateLevelPanel()
    {
        // Order matters: the base refresh runs first, then the wipe widgets and turn status
        // overwrite their own parts.
        base._UpdateLevelPanel();
        _UpdateWipeStatus();
        _UpdateTrunStatus();
    }

    protected override void _OnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
    }

    protected override void _OnFightClick(GameObject go)
    {
		/** 体力验证 */
		if( PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit  )
		{
			Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
            alert.ShowPsNotEnough();
			return;
		}

        Turn_data turnData = BookManager.instance.GetTurnData(_bookTurn);
        // 对精英副本做扫荡上限验证
        if (_bookTurn.chapter.type == DotaType.Elite && turnData != null && _bookTurn.turn.maxTimes - turnData.wipe_times_today <= 0)
        {
            Hint.Show(OTManager.Get("copy_turn_fight_times_out"));
            return;
        }

        // FightDelegate only runs if the formation screen is confirmed.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation { type = (byte)Fight_Occasion.trun, onConfirm = FightDelegate });
    }
   // 战斗委托–战斗界面 
    protected override void FightDelegate()
    {
        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", _bookTurn);
    }

    private void _UpdateTrunStatus()
    {
        //如果是精英本则要显示剩余扫荡次数等信息
        if (_bookTurn.chapter.type == DotaType.Elite)
        {
            goEliteEnterCount.SetActive(true);
        }
        else
        {
            goEliteEnterCount.SetActive(false);
        }
        txtPhyNeed.text = _bookTurn.turn.vit.ToString();
    }

    /// <summary>
    /// Both the wipe group and the reset button are hidden first, so every early exit below leaves
    /// them hidden.
    /// </summary>
    private void _UpdateWipeStatus()
    {
        Turn_data turnData;
        goWipeParent.SetActive(false);
        btnAddEliteTime.gameObject.SetActive(false);
        if (_bookTurn.type == DotaType.Elite)
        {
            txtEliteRemainTimes.gameObject.SetActive(true);
            turnData = BookManager.instance.GetTurnData(_bookTurn);
            if (turnData != null)
            {

                // Example: maxTimes 3 with 1 used shows "2/3". The Min caps the remainder at
                // maxTimes.
                txtEliteRemainTimes.text = Mathf.Min((_bookTurn.turn.maxTimes - turnData.wipe_times_today), _bookTurn.turn.maxTimes) +"/"+_bookTurn.turn.maxTimes;
                // The reset button appears only when today's count equals maxTimes exactly.
                if (_bookTurn.turn.maxTimes == turnData.wipe_times_today)
                {
                    btnAddEliteTime.gameObject.SetActive(true);
                }
            }
            else
            {
                btnAddEliteTime.gameObject.SetActive(false);
                txtEliteRemainTimes.text =
            string.Format("{0}/{1}", _bookTurn.turn.maxTimes, _bookTurn.turn.maxTimes);
            }
        }
        else
        {
            //精英本扫荡次数不可用，正好隐藏显示文本
            txtEliteRemainTimes.gameObject.SetActive(false);
        }

        //普通本和精英本可以扫荡，需要扫荡次数
        if (_bookTurn.type == DotaType.Normal || _bookTurn.type == DotaType.Elite)
        {
            turnData = BookManager.instance.GetTurnData(_bookTurn);
            // Leaving here also skips the spWipe color below, which keeps the value from _Init or
            // the last full refresh.
            if (turnData == null || turnData.star < WIPE_STAR_LEVEL)
                return;
            goWipeParent.SetActive(true);
            // Free wipes granted by the VIP template minus the series' left_wipe_times; the
            // counter is shown only when the template grants any free wipes.
            int remainWipeTime = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times - BookManager.instance.GetSeriesData(_bookTurn.type).left_wipe_times;
            
            if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times > 0)
            {
                goRemainWipeTimesParent.SetActive(true);
                txtRemainWipeTimes.text = remainWipeTime.ToString();
            }
            else
            {
                goRemainWipeTimesParent.SetActive(false);
            }
            //普通本剩余次数为最大值
            if (_bookTurn.type == DotaType.Normal)
            {
                // Example: free 5 and left 2 give 3, shown as 3; free 5 and left 5 give 0, shown
                // as MAX_WIPE_TIME (10).
                txtWipeCount.text = OTManager.Get("copy_turn_wipped_times",
                                                  new[] {((System.Math.Min((remainWipeTime == 0) ? MAX_WIPE_TIME : remainWipeTime, MAX_WIPE_TIME)).ToString())});
            }
            //精英本
            else if (_bookTurn.type == DotaType.Elite)
            {
                // Same rule for elite turns, capped by maxTimes: with maxTimes 3, 3 used shows 3
                // and 1 used shows 2.
                txtWipeCount.text = OTManager.Get("copy_turn_wipped_times",
                 new[] { (Mathf.Min((_bookTurn.turn.maxTimes - turnData.wipe_times_today) == 0 ? _bookTurn.turn.maxTimes :
                (_bookTurn.turn.maxTimes - turnData.wipe_times_today), _bookTurn.turn.maxTimes)).ToString() });
            }
            if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL)
            {
                spWipe.color = Color.white;
            }
            else
            {
                spWipe.color = Color.gray;
            }
        }
    }
  
    private void _OnClickWipe(GameObject go)
    {
        Audio.PlayClickOk();
        // Requests one wipe of the current turn.
        Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, 1, 1 });
    }

    private void _OnClickWipe10(GameObject go)
    {
        Audio.PlayClickOk();
        // Read again on every click, so a change to the templates is picked up without reopening
        // the panel.
        WIPE10_VIP_LEVEL = Array.Find(TPLManager.instance.vipTplItems, item => item.can_wipe_ten_times == 1).vip_level;
        if (PlayerManager.me.playerVipLevel < WIPE10_VIP_LEVEL)
        {
	        	Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(OTManager.Get("copy_vip_limit", new[] { WIPE10_VIP_LEVEL.ToString() }));
        }
        else
        {
            if (_bookTurn.type == DotaType.Normal)
            {
                int remainWipeTime = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times - BookManager.instance.GetSeriesData(_bookTurn.type).left_wipe_times;

                // Uses the same count formula as the label in _UpdateWipeStatus, so the request
                // matches the number shown.
                Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, System.Math.Min((remainWipeTime == 0) ? MAX_WIPE_TIME : remainWipeTime, MAX_WIPE_TIME), 1 });
            }
            else if (_bookTurn.type == DotaType.Elite)
            {
                // Needs Turn_data for the turn; the wipe group is only visible when it exists with
                // at least WIPE_STAR_LEVEL stars.
                var remainWipeTime = _bookTurn.turn.maxTimes - BookManager.instance.GetTurnData(_bookTurn).wipe_times_today;
                Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, Mathf.Min((remainWipeTime == 0) ? _bookTurn.turn.maxTimes : remainWipeTime, _bookTurn.turn.maxTimes), 1 });
            }
        }
    }
}
