/*
 * Drives one hero's cell on the battle HUD: icon, grade badge, star row, health and energy bars,
 * and a button that fires the hero's super skill. InitHero binds the cell to a Hero by subscribing
 * to its spawned, health, energy and die events, and OnDestroy unsubscribes them. Energy events
 * animate the energy bar through SmoothSlider. When energy is full, they also start a per-frame
 * coroutine that switches the button on or off from the hero's state. A click sends
 * "DOTA_SUPER_SKILL" through the PureMVC facade unless the proxy is in auto mode.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PLua;
using System.Collections.Generic;
using NetProtocol;
using Hero_LitJson;

public class HeroSkillItem : MonoBehaviour
{
    private Layout_HeroSkillItem _mLayout;
    // buffer
    private Hero mHero;
    /// <summary>
    /// Set while _CheckSuperAction is looping, so repeated full-energy events start at most one
    /// checker at a time.
    /// </summary>
    private bool _isSuperActionChecking;
    private int _orgPhxStarX;
    /// <summary>
    /// Slot of this cell on the HUD. It indexes str in _ShowHeroSkill, so it must be 0 to 4, and it
    /// is stored as the proxy's first full-energy hero index.
    /// </summary>
    private int _uiIndex;
    private string[] str = new string[5]
    {
        "Q",
        "W",
        "E",
        "R",
        "T"
    };
    private KeyCode[] keycodes = new KeyCode[5]
    {
        KeyCode.Q,
        KeyCode.W,
        KeyCode.E,
        KeyCode.R,
        KeyCode.T
    };
    // methods
    private Layout_HeroSkillItem _layout
    {
        // Looks the layout component up on first use and caches it for later accesses.
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroSkillItem>();
            }
            return _mLayout;
        }
    }
    public Phalanx phalanx { get { return _layout.phalanx; } }
    public UISlider barHealth { get { return _layout.barHealth; } }
    public UISlider barEnergy { get { return _layout.barEnergy; } }
    public UISlider barHealthMid { get { return _layout.barHealthMid; } }
    public UISprite imgHero { get { return _layout.imgHero; } }
    public UIButton mBtn { get { return _layout.mBtn; } }
    public UISprite imgGrade { get { return _layout.imgGrade; } }
    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }
    public Phalanx phxStar { get { return _layout.phxStar; } }
    public UILabel skillsText { get { return _layout.skillsText; } }
    public float midHpSpeed { get { return _layout.midHpSpeed; } }
    public GameObject goEnergy { get { return _layout.goEnergy; } }
    public GameObject goBaoQi { get { return _layout.goBaoQi; } }
    public GameObject goBlood { get { return _layout.goBlood; } }
    public GameObject heroItem { get { return _layout.heroItem; } }
    /// <summary>
    /// Fetched from the facade on every access. The "as" cast yields null if the registered proxy
    /// is missing or of another type.
    /// </summary>
    public DotaProxy proxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }
    private void Awake()
    {
        // Records the star row's x before InitHero moves it, so each InitHero call offsets from
        // the same origin instead of from the last shifted position.
        _orgPhxStarX = (int)phxStar.transform.localPosition.x;
    }
    /// <summary>
    /// Must run before the hero raises events, because the handlers it subscribes read mHero.
    /// </summary>
    public void InitHero(Hero hero, int uiIndex)
    {
        _uiIndex = uiIndex;

        mHero = hero;
        mHero.spawned += mHero_spawned;
        mHero.healthChange += mHero_healthChange;
        mHero.energyChange += mHero_energyChange;
        mHero.die += mHero_die;
        // init icon
        imgHero.spriteName = hero.baseData.icon;
        mBtn.disabledSprite = hero.baseData.icon;
        mBtn.hoverSprite = hero.baseData.icon;
        mBtn.normalSprite = hero.baseData.icon;
        mBtn.hoverSprite = hero.baseData.icon;
        // init grade sign
        imgGrade.spriteName = "BG" + HeroManager.instance.GetHeroGradeColor(hero.baseData.dynamicData.grade).ToString().PadLeft(2, '0');
        txtGradeLevel.text = HeroManager.instance.GetHeroGradeLevel(hero.baseData.dynamicData.grade);
        // init star
        phxStar.Reset(1, mHero.dynamicData.star, mHero.dynamicData.star);
        // reset star position
        Vector3 vectorStar = phxStar.transform.localPosition;
        // Shifts the row left by half the spacing for each star beyond the first. For example,
        // origin 0, spacing 40 and 3 stars give 0 - 40*2/2 = -40.
        vectorStar.x = _orgPhxStarX - phxStar.spacing * (mHero.dynamicData.star - 1) / 2;
        phxStar.transform.localPosition = vectorStar;
        // The button stays off until _CheckSuperAction finds the super action available.
        mBtn.isEnabled = false;
        // reset the value of blood and energy
        barHealth.value = 1.0f;
        barHealthMid.value = 1.0f;
        barEnergy.value = 0;
        SetEnergyAndBloodDisable();
    }
    void mHero_die()
    {
        // Drains all three bars to zero over one time unit.
        barHealth.GetComponent<SmoothSlider>().Do(0,1,null,true,false);
        barEnergy.GetComponent<SmoothSlider>().Do(0,1,null,true,false);
        barHealthMid.GetComponent<SmoothSlider>().Do(0,1,null,true,false);
        mBtn.disabledColor = Color.gray;
        mBtn.defaultColor = Color.gray;
        mBtn.tweenTarget.GetComponent<UISprite>().color = Color.gray;
        mBtn.isEnabled = false;
        SetEnergyAndBloodDisable();
    }
    void mHero_spawned(Hero hero)
    {
        // Sets the bars directly, then runs the change handlers so the warning and energy effects
        // match the spawned values.
        barHealth.value = (float)hero.health / (float)hero.maxHealth;
        barHealthMid.value = (float)hero.health / (float)hero.maxHealth;
        barEnergy.value = (float)hero.energy / (float)hero.maxEnergy;

        mHero_healthChange();
        mHero_energyChange();

    }
    /// <summary>
    /// Waits 0.1 s, then shows the QTE tutorial and records this slot only if no slot has been
    /// recorded yet (index still negative).
    /// </summary>
    IEnumerator _DelaySendNotification()
    {
        yield return new WaitForSeconds(0.1f);
        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.QTEPANEL, 1 });
        if (proxy.currentFullEnergyHeroIndex < 0) proxy.currentFullEnergyHeroIndex = _uiIndex;
    }
    void mHero_energyChange()
    {
        // Inactive cells ignore energy changes completely, including the tutorial trigger.
        if (!gameObject.activeSelf) return;
        // Shows the QTE tutorial only for the player's own hero at full energy, outside tutorial
        // mode, at player level 2 or lower, and only while that tutorial is not yet passed.
        if (mHero.isRealMine && mHero.energy >= mHero.maxEnergy && proxy.type != DotaType.Toturial && PlayerManager.me.playerLevel <= 2 && !GuideModule.IsToturialPassed(ToturialType.QTEPANEL))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.QTEPANEL, 1 });
            if (proxy.currentFullEnergyHeroIndex < 0) proxy.currentFullEnergyHeroIndex = _uiIndex;
        }
        barEnergy.GetComponent<SmoothSlider>().Do((float)mHero.energy / (float)mHero.maxEnergy,0.3f,null,true,false);
        // check if a hero can do super skill.
        if (mHero.energy >= mHero.maxEnergy)
        {
            // The coroutine is hosted by Engine.Instance rather than this component, so
            // deactivating this object does not stop it; the loop's activeSelf check ends it
            // instead.
            if (!_isSuperActionChecking) Engine.Instance.StartCoroutine(_CheckSuperAction());
        }
        else
        {
            if (mBtn.isEnabled) mBtn.isEnabled = false;
            goEnergy.SetActive(false);
        }
    }
    IEnumerator _CheckSuperAction()
    {
        _isSuperActionChecking = true;
        // Because && binds tighter than ||, the loop continues while energy is full or a Qigong
        // action is running. It also needs a proxy, a game and order that are not over, a living
        // hero and an active object.
        while ((mHero.energy >= mHero.maxEnergy || mHero.mAction is Qigong && mHero.mAction.isRunning) && proxy != null && !proxy.isGameOver && !proxy.isCurrentOrderOver && mHero.state != HeroState.Dead && gameObject.activeSelf)
        {
            if (mHero.CanDoSuperAction())
            {
                // In replays the button is never enabled. Only this branch plays the burst
                // particle.
                if (!mBtn.isEnabled && !proxy.isReplay)
                {
                    mBtn.isEnabled = true;
                    goEnergy.SetActive(true);
                    UIUtil.PlayerChildParticle(goBaoQi);
                }
            }
            else if (mHero.mAction is Qigong && mHero.mAction.isRunning && !(mHero.mAction as Qigong).canExcute && !proxy.isReplay && mHero.state != HeroState.Dead)
            {
                if (!mBtn.isEnabled && !proxy.isReplay)
                {
                    mBtn.isEnabled = true;
                    goEnergy.SetActive(true);
                }
            }
            else
            {
                if (mBtn.isEnabled)
                {
                    mBtn.isEnabled = false;
                    goEnergy.SetActive(false);
                }
            }
            yield return null;
        }
        // Cleared on exit so the next full-energy event can start a new checker.
        _isSuperActionChecking = false;
    }
    public void SetEnergyAndBloodDisable()
    {
        goEnergy.SetActive(false);
        goBlood.SetActive(false);
    }
    void mHero_healthChange()
    {
        // The main bar snaps at once (time 0), while the mid bar trails at midHpSpeed, which
        // leaves a lagging strip after damage.
        barHealth.GetComponent<SmoothSlider>().Do((float)mHero.health / (float)mHero.maxHealth, 0f);
        barHealthMid.GetComponent<SmoothSlider>().Do((float)mHero.health / (float)mHero.maxHealth, midHpSpeed);
        // Low-health warning at 10% or less, computed in integers. With max 1000, health 100 gives
        // 1000 <= 1000 and shows it, while 101 gives 1010 and hides it.
        if (mHero.health * 10 <= mHero.maxHealth)
        {
            if (proxy.type != DotaType.Toturial)
                goBlood.SetActive(true);
        }
        else
        {
            goBlood.SetActive(false);
        }
    }
    /// <summary>
    /// Snaps both bars to the hero's current values with no animation; dead heroes are left as they
    /// are.
    /// </summary>
    public void TurnOverHealthChange()
    {
        if(mHero.state != HeroState.Dead)
        {
            barHealth.GetComponent<SmoothSlider>().Do((float)mHero.health / (float)mHero.maxHealth, 0f);
            barEnergy.GetComponent<SmoothSlider>().Do((float)mHero.energy / (float)mHero.maxEnergy, 0f);
        }
    }
    private void Start()
    {
        mBtn.GetComponent<UIEventListener>().onClick += _OnClick;
    }
    public void OnClickBtn()
    {
        _OnClick(mBtn.gameObject);
    }
    /// <summary>
    /// The particle plays and the energy effect hides on every click outside auto mode, even when
    /// the super action then turns out unavailable.
    /// </summary>
    private void _OnClick(GameObject go)
    {
        if(proxy.isAuto) return;
        UIUtil.PlayerChildParticle(goBaoQi);
        goEnergy.SetActive(false);
        if (mHero.CanDoSuperAction())
        {
            Facade.Instance.SendNotification("DOTA_SUPER_SKILL", mHero);
        }
    }
    private void OnDestroy()
    {
        // The null checks cover a cell destroyed before InitHero ran or before its layout
        // resolves.
        if (mBtn != null)
        {
            mBtn.GetComponent<UIEventListener>().onClick -= _OnClick;
        }
        if (mHero != null)
        {
            mHero.spawned -= mHero_spawned;
            mHero.healthChange -= mHero_healthChange;
            mHero.energyChange -= mHero_energyChange;
            mHero.die -= mHero_die;
            mHero = null;
        }
    }
    private void _ShowHeroSkill()
    {
        skillsText.text = str[_uiIndex];
    }
    private void _HideHeroSkill()
    {
        skillsText.text = string.Empty;
    }
}
