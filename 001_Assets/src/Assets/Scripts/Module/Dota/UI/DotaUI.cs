/*
 * Drives the in-battle HUD panel. It reads battle state from the DotaProxy registered with the
 * PureMVC facade and from MatchManager, then shows or hides controls to suit the battle type and
 * the replay, quick-match and tutorial flags. _Init sets visibility, wires the button listeners
 * and starts two coroutines. _DoUpdate then polls every popOutTime seconds to refresh the
 * countdown and, in auto mode, to advance once a round is finished. PickAll makes the next-round
 * tip visible after a delay, and that visibility is the gate _CheckGoOn checks before it hides the
 * HUD and calls MatchManager.ExitOut.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using IxreZa.Tools;
using Basic;
using Tools;
using System.Collections;
using System.Collections.Generic;

public class DotaUI : Panel
{
    private Layout_DotaUI _mLayout;
    private bool isCountdowning = false;
    private Transform _trsBoss;
    private float _updateTime;

    /// <summary>
    /// Looks up the Layout_DotaUI on this object once and caches it, so the many view properties
    /// below don't repeat GetComponent on each access.
    /// </summary>
    private Layout_DotaUI _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_DotaUI>();
            }
            return _mLayout;
        }
    }

    public Phalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    public GameObject goTimeParent
    {
        get
        {
            return _layout.goTimeParent;
        }
    }

    public UILabel txtCountdown
    {
        get
        {
            return _layout.txtCountdown;
        }
    }

    public GameObject goIsRePlay
    {
        get
        {
            return _layout.goIsRePlay;
        }
    }

    public UIButton btnStop
    {
        get
        {
            return _layout.btnStop;
        }
    }

    public UIButton btnAuto
    {
        get
        {
            return _layout.btnAuto;
        }
    }

    public UILabel txtCoin
    {
        get
        {
            return _layout.txtCoin;
        }
    }

    public UILabel txtReward
    {
        get
        {
            return _layout.txtReward;
        }
    }

    public UILabel txtAutoFight
    {
        get
        {
            return _layout.txtAutoFight;
        }
    }

    public Transform itemPickupPos
    {
        get
        {
            return _layout.itemPickupPos;
        }
    }

    public Transform coinPickupPos
    {
        get
        {
            return _layout.coinPickupPos;
        }
    }

    public Transform itemCountPos
    {
        get
        {
            return _layout.itemCountPos;
        }
    }

    public Transform coinCountPos
    {
        get
        {
            return _layout.coinCountPos;
        }
    }

    public GameObject goRewardParent
    {
        get
        {
            return _layout.goRewardParent;
        }
    }

    public UISprite goNextTip
    {
        get
        {
            return _layout.goNextTip;
        }
    }

    public UILabel turnCount
    {
        get
        {
            return _layout.turnCount;
        }
    }

    public UnityEngine.GameObject objReplayInfor
    {
        get
        {
            return _layout.objReplayInfor;
        }
    }

    public UnityEngine.GameObject goGuildTeamInfos
    {
        get
        {
            return _layout.goGuildTeamInfos;
        }
    }

    public UILabel guildTeamName1Label
    {
        get
        {
            return _layout.guildTeamName1Label;
        }
    }

    public UILabel guildTeamName2Label
    {
        get
        {
            return _layout.guildTeamName2Label;
        }
    }

    public UILabel guildName1
    {
        get
        {
            return _layout.guildName1;
        }
    }

    public UILabel guildName2
    {
        get
        {
            return _layout.guildName2;
        }
    }

    public UISprite teamIcon1
    {
        get
        {
            return _layout.teamIcon1;
        }
    }

    public UISprite teamIcon2
    {
        get
        {
            return _layout.teamIcon2;
        }
    }

    public UILabel txtTeamName1
    {
        get
        {
            return _layout.txtTeamName1;
        }
    }

    public UILabel txtTeamName2
    {
        get
        {
            return _layout.txtTeamName2;
        }
    }

    public UnityEngine.GameObject goTooltip
    {
        get
        {
            return _layout.goTooltip;
        }
    }

    public GameObject goToturialTip
    {
        get
        {
            return _layout.goToturialTip;
        }
    }

    public GameObject objLeftTime
    {
        get
        {
            return _layout.objLeftTime;
        }
    }

    public Vector3 leftTimeOffset
    {
        get
        {
            return _layout.leftTimeOffset;
        }
    }

    #region 战斗数据
    /// <summary>
    /// Fetched from the facade on every access rather than cached, so it returns whichever
    /// DotaProxy is registered under DotaProxy.NAME at that moment.
    /// </summary>
    public DotaProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }
    #endregion

    #region 战利品更新
    /// <summary>
    /// Refreshes the coin and item labels from the proxy's pickup counters; _Init writes the same
    /// values once at start.
    /// </summary>
    public void UpdatePickup()
    {
        this.txtCoin.text = this.proxy.pickupedCoin.ToString();
        this.txtReward.text = this.proxy.pickupedItem.ToString();
    }
    #endregion

    /// <summary>
    /// Phalanx local position as laid out in the prefab, captured in Awake. InitHeroes always
    /// centres the hero row from this base, so repeated calls don't drift.
    /// </summary>
    private Vector3 _heroPosition;
    protected void Awake()
    {
        base.Awake();
        _heroPosition = phalanx.transform.localPosition;
    }

    #region 基础方法
    /// <summary>
    /// The tutorial block near the end runs after every other visibility choice, so it overrides
    /// them.
    /// </summary>
    protected override void _Init()
    {
        _trsBoss = UIUtil.GetChildByName<Transform>(gameObject, "trsBoss");
        // The boss health bar appears only in Prediction battles that have a boss; otherwise its
        // root is hidden.
        if (proxy.type == DotaType.Prediction && MatchManager.instance.boss != null)
        {
            Pool.GetComponent<BossHealthBar>(_trsBoss);
        }
        else
        {
            _trsBoss.gameObject.SetActive(false);
        }
        
        txtAutoFight.text = OTManager.Get("public_auto_fight");
        this.txtCoin.text = this.proxy.pickupedCoin.ToString();
        this.txtReward.text = this.proxy.pickupedItem.ToString();
        this.goNextTip.gameObject.SetActive(false);
        // The replay marker shows only for replays that aren't quick matches.
        this.goIsRePlay.SetActive(proxy.isReplay && !proxy.isQuickMatch);
        goTooltip.SetActive(false);
        if (goToturialTip != null)
        {
            goToturialTip.SetActive(false);
        }
        // Turn count is hidden in PVP, Expedition and GuildDota; in other modes it shows unless
        // this is a replay outside a quick match.
        if (proxy.type != DotaType.PVP && proxy.type != DotaType.Expedition && proxy.type != DotaType.GuildDota)
        {
            this.turnCount.gameObject.SetActive(!proxy.isReplay || proxy.isQuickMatch);
        }
        else
        {
            this.turnCount.gameObject.SetActive(false);
        }
        
        Pool.GetComponent<UIEventListener>(this.goNextTip.gameObject).onClick += this._OnClickGoOnTip;
        Pool.GetComponent<UIEventListener>(this.btnStop.gameObject).onClick += this._OnBtnStopClick;
        // The press handler that shows the tutorial hint is added only when tutorials are enabled;
        // _Dispose removes it under the same check so the add and the remove stay paired.
        if (GameConfig.instance.hasToturial)
        {
            Pool.GetComponent<UIEventListener>(this.btnStop.gameObject).onPress += this._OnBtnStopPress;
        }
        // Quick matches hide the stop button and move the time display by leftTimeOffset.
        if (proxy.isQuickMatch)
        {
            this.btnStop.gameObject.SetActive(false);
            objLeftTime.transform.localPosition += leftTimeOffset;
        }
        else
        {
            this.btnStop.gameObject.SetActive(true);
        }
        // When auto mode can't be toggled (replay, forced auto or forced manual), the auto button
        // is hidden except in quick matches, where it shows green; otherwise its colour mirrors
        // proxy.isAuto.
        if (proxy.isReplay || proxy.onlyAuto || proxy.onlyManul)
        {
            if (proxy.isQuickMatch)
            {
                this.btnAuto.gameObject.SetActive(true);
                SetAutoBtnColor(Color.green);
            }
            else
            {
                this.btnAuto.gameObject.SetActive(false);
            }
        }
        else
        {
            this.btnAuto.gameObject.SetActive(true);
            if (proxy.isAuto)
            {
                SetAutoBtnColor(Color.green);
            }
            else
            {
                SetAutoBtnColor(Color.gray);
            }
        }

        // Plain replays show both players' names and icons, skipped if proxy.data is null, and
        // hide rewards and the timer. Live battles show the timer, and show rewards except in PVP,
        // GuildDota and Expedition.
        if (proxy.isReplay && !proxy.isQuickMatch)
        {
            goGuildTeamInfos.SetActive(false);
            objReplayInfor.SetActive(true);
            if (proxy.data != null)
            {
                txtTeamName1.text = proxy.data.playerName1;
                txtTeamName2.text = proxy.data.playerName2;
                teamIcon1.spriteName = proxy.data.playerIcon1.ToString();
                teamIcon2.spriteName = proxy.data.playerIcon2.ToString();
            }
            goRewardParent.SetActive(false);
            goTimeParent.SetActive(false);
        }
        else
        {
            if (proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota || proxy.type == DotaType.Expedition)
            {
                goRewardParent.SetActive(false);
            }
            else
            {
                goRewardParent.SetActive(true);
            }
            objReplayInfor.SetActive(false);
            goTimeParent.SetActive(true);

            // GuildDota fills the guild panel with both team names and guild names from
            // proxy.data.
            if (proxy.type == DotaType.GuildDota)
            {
                goGuildTeamInfos.SetActive(true);
                guildTeamName1Label.text = proxy.data.playerName1;
                guildTeamName2Label.text = proxy.data.playerName2;
                guildName1.text = proxy.data.guildName1;
                guildName2.text = proxy.data.guildName2;
            }
            else
            {
                goGuildTeamInfos.SetActive(false);
            }
        }
        if (proxy.type == DotaType.Toturial)
        {
            txtCoin.enabled = false;
            txtReward.enabled = false;
            goNextTip.gameObject.SetActive(false);

            goIsRePlay.SetActive(false);
            turnCount.gameObject.SetActive(false);
            btnStop.gameObject.SetActive(false);
            btnAuto.gameObject.SetActive(false);
            objReplayInfor.SetActive(false);
            txtCountdown.enabled = false;
        }
        Pool.GetComponent<UIEventListener>(this.btnAuto.gameObject).onPress += this._OnBtnAutoPress;
        // Both coroutines are started by name so _Dispose can stop _DoUpdate by name; Unity's
        // string-based StopCoroutine only stops coroutines started this way.
        StartCoroutine("_PlayMusic");
        StartCoroutine("_DoUpdate");
    }

    /// <summary>
    /// Plays the fight-start click, then switches to the battle music after 0.3 seconds.
    /// </summary>
    private IEnumerator _PlayMusic()
    {
        Audio.PlayClip("ClickFight");
        yield return new WaitForSeconds(0.3f);
        Audio.PlayFightBGM();
    }

    /// <summary>
    /// Runs until _Dispose stops it. After each popOutTime wait it first tries to auto-advance when
    /// auto mode is on, then refreshes the countdown label.
    /// </summary>
    private IEnumerator _DoUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(popOutTime);

            if (proxy.isAuto)
            {
                _CheckGoOn();
            }

            this._CheckCountdown();
        }
    }

    /// <summary>
    /// A press toggles auto mode and recolours the button, green for on and gray for off. In PVP
    /// and GuildDota the press shows a tooltip instead and leaves the mode unchanged. A release
    /// hides the tooltip in every mode.
    /// </summary>
    private void _OnBtnAutoPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (proxy.type == DotaType.PVP || proxy.type == DotaType.GuildDota)
            {
                goTooltip.SetActive(true);
            }
            else
            {
                proxy.isAuto = !proxy.isAuto;

                if (proxy.isAuto)
                {
                    SetAutoBtnColor(Color.green);
                }
                else
                {
                    SetAutoBtnColor(Color.gray);
                }
            }
        }
        else
        {
            goTooltip.SetActive(false);
        }
    }

    /// <summary>
    /// Every UIButton state colour gets the same value, so hover or press doesn't change the tint.
    /// The target sprite is also set directly so the colour shows at once.
    /// </summary>
    void SetAutoBtnColor(Color color)
    {
        btnAuto.defaultColor = color;
        btnAuto.pressed = color;
        btnAuto.hover = color;
        btnAuto.disabledColor = color;
        btnAuto.tweenTarget.GetComponent<UISprite>().color = color;
    }

    /// <summary>
    /// Removes the same handlers _Init added, including the tutorial-only press handler under the
    /// same GameConfig check. It then stops polling, and stops the music only if the Audio instance
    /// still exists.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.goNextTip.gameObject).onClick -= this._OnClickGoOnTip;
        Pool.GetComponent<UIEventListener>(this.btnStop.gameObject).onClick -= this._OnBtnStopClick;
        Pool.GetComponent<UIEventListener>(this.btnAuto.gameObject).onPress -= this._OnBtnAutoPress;
        if (GameConfig.instance.hasToturial)
        {
            Pool.GetComponent<UIEventListener>(this.btnStop.gameObject).onPress -= this._OnBtnStopPress;
        }

        StopCoroutine("_DoUpdate");

        if (Audio.Instance != null)
        {
            Audio.StopMusic();
        }
    }

    /// <summary>
    /// While the stop button is held, shows the tutorial hint if the DotaInstance tutorial isn't
    /// passed; on release it hides the hint.
    /// </summary>
    private void _OnBtnStopPress(GameObject go, bool state)
    {
        if (state)
        {
            if (!GuideModule.IsToturialPassed(ToturialType.DotaInstance) &&
                !goToturialTip.activeSelf)
                goToturialTip.SetActive(true);
        }
        else
        {
            if (goToturialTip.activeSelf) goToturialTip.SetActive(false);
        }
        
    }
    #endregion

    #region 准备时间倒数倒计时
    /// <summary>
    /// Shows the remaining time as mm:ss, clamped at zero. Once the current round is over the label
    /// stays frozen. Example: maxTime 90 and time 15.7 give 74.3, truncated to 74, which is 1
    /// minute and 14 seconds and is shown as 01:14.
    /// </summary>
    private void _CheckCountdown()
    {
        if (proxy.isCurrentOrderOver)
        {
            return;
        }
        int counter = Mathf.Max(0, (int)(proxy.maxTime - MatchManager.instance.time));
        int min = counter / 60;
        counter %= 60;
        txtCountdown.text = min.ToString().PadLeft(2, '0') + ":" + counter.ToString().PadLeft(2, '0');
    }
    #endregion

    #region 回合次数
    public void SetTurnCount()
    {
        // order is zero-based and the denominator is the number of opponent waves, so order 0 with
        // three waves reads 1/3.
        this.turnCount.text = (this.proxy.order + 1) + "/" + this.proxy.data.dotaOppData.Count;
    }
    #endregion

    #region 初始化英雄
    /// <summary>
    /// 初始化英雄
    /// </summary>
    public void InitHeroes()
    {
        // Builds one row with a slot per hero in the MatchManager's own team.
        List<Hero> heroes = MatchManager.instance.myHeroes;
        int count = heroes.Count;
        phalanx.Reset(1, count, count);
        var loc = _heroPosition;
        // Shifts the row left by half its span so it is centred on the saved position. With
        // spacing 100 and 4 heroes, x moves by 100 * 3 / 2 = 150.
        loc.x -= phalanx.spacing * (heroes.Count - 1) / 2;
        phalanx.transform.localPosition = loc;
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            // Slots are filled in reverse order: with 3 heroes, slot 0 gets heroes[2] and slot 2
            // gets heroes[0].
            phalanx.Get<HeroSkillItem>(i).InitHero(heroes[phalanx.items.Count - 1 - i], i);
        }
    }

    /// <summary>
    /// Skips empty slots and applies to each hero item currently in the phalanx.
    /// </summary>
    public void SetHeroEnergyAndBloodDisable()
    {
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            if (phalanx != null && phalanx.items[i] != null)
            {
                phalanx.Get<HeroSkillItem>(i).SetEnergyAndBloodDisable();
            }
        }
    }
    #endregion

    #region 能量回满或者渐变
    public void TurnOverEnergyAndEnergyChange()
    {
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            if (phalanx != null && phalanx.items[i] != null)
            {
                phalanx.Get<HeroSkillItem>(i).TurnOverHealthChange();
            }
        }
    }
    #endregion

    #region 显示血条
    /// <summary>
    /// 显示血条
    /// </summary>
    public void ShowHeroBar()
    {
        // Shows the hero row, stop button, turn count, auto button and, where allowed, the
        // rewards.
        ShowNoNeedComponent(true);
    }
    #endregion

    #region 隐藏血条
    public void HideHeroBar()
    {
    }
    #endregion

    #region 自动前进提示按钮
    /// <summary>
    /// 点击自动前进提示按钮
    /// </summary>
    private void _OnClickGoOnTip(GameObject go)
    {
        // In auto mode the polling coroutine advances by itself, so a click only acts in manual
        // mode.
        if (!proxy.isAuto)
        {
            this._CheckGoOn();
        }
    }

    /// <summary>
    /// Advances only when the current round is over, the battle isn't a replay and isn't over, and
    /// the next tip is showing. _ShowGoNextTip sets that visibility after loot is picked up. Hiding
    /// the tip first means a second call finds the gate closed and does nothing.
    /// </summary>
    private void _CheckGoOn()
    {
        if (proxy.isCurrentOrderOver && !proxy.isReplay && !proxy.isGameOver && this.goNextTip.gameObject.activeSelf)
        {
            this.goNextTip.gameObject.SetActive(false);
            this.ShowNoNeedComponent(false);
            MatchManager.instance.ExitOut();
        }
    }
    #endregion
    #region 停止
    private void _OnBtnStopClick(GameObject go)
    {
        // Ignored while tutorials are on and the DotaInstance tutorial isn't passed; otherwise the
        // pause panel opens unless the game is over.
        if(GameConfig.instance.hasToturial && !GuideModule.IsToturialPassed(ToturialType.DotaInstance))
            return;
        if (!proxy.isGameOver)
        {
            Pool.GetUI("GUI_DotaPause");
        }
    }
    #endregion

    //集合所有没有的必须的组件去除
    public void ShowNoNeedComponent(bool isShow, bool isQte = false)
    { 
        //没有qte显示英雄的阵营也要去除
        //去除暂停按钮 掉落奖励 回合数 自动战斗 英雄头顶血条
        phalanx.transform.parent.gameObject.SetActive(isShow);
        btnStop.transform.parent.gameObject.SetActive(isShow);
        // In PVP, GuildDota and replays the reward group is left in whatever state _Init set.
        if (proxy.type != DotaType.PVP && proxy.type != DotaType.GuildDota && !proxy.isReplay)
        {
            txtReward.transform.parent.gameObject.SetActive(isShow);
        }
        turnCount.gameObject.transform.parent.gameObject.SetActive(isShow);
        btnAuto.gameObject.transform.parent.gameObject.SetActive(isShow);
    }
    #region  隐藏或者显示英雄头像
    public void SetHeroPhoto(bool enable)
    {
        phalanx.transform.parent.gameObject.SetActive(enable);
    }
    #endregion

    #region 一键拾取
    /// <summary>
    /// 执行一键拾取方法
    /// </summary>
    public void PickAll()
    {
        // Waits one popOutTime per item being picked up, plus 0.3 seconds, before showing the next
        // tip. The count is read before PickUpAll is called. With 4 items and a popOutTime of 0.5
        // the wait is 2.3 seconds.
        float delayTime = ItemRewardDroper.GetPickUpNum() * popOutTime + 0.3f;
        ItemRewardDroper.PickUpAll();
        StartCoroutine(_ShowGoNextTip(delayTime));
    }

    /// <summary>
    /// Adds up frame time until delayTime has passed, then shows the tip, which lets _CheckGoOn
    /// proceed. With isAutoGoOn it also tries to advance at once. The null check covers the tip
    /// being destroyed during the wait.
    /// </summary>
    private IEnumerator _ShowGoNextTip(float delayTime, bool isAutoGoOn = false)
    {
        float time = 0;
        while (true)
        {
            if (time < delayTime)
            {
                time += Time.deltaTime;
                yield return null;
                continue;
            }
            if (goNextTip != null)
            {
                goNextTip.gameObject.SetActive(true);
            }
            if (isAutoGoOn)
            {
                this._CheckGoOn();
            }
            yield break;
        }
    }
    #endregion
}
