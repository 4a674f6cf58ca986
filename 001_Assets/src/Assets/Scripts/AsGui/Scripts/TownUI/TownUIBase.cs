/*
 * Base panel for the town bar. On init it keeps its UIPanel depth, hooks the player icon, sign-in
 * and bind clicks, and fills the player fields from PlayerManager.me. Panels push and pop State
 * values on a stack, and each change calls _UpdateState, which subclasses override to apply the
 * top state. Subclasses also fill in _UpdateSignShow, _afterUpdateUserInfo and the _UpdateHotArea
 * coroutine, which is started each time the bar is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

// The town's main bar: the player's coins, diamonds, stamina, level, name, VIP and icon, the sign-in board,
// and a stack of states that the panels opened over the town push and pop.
public class TownUIBase : Panel
{
    public enum State
    {
        Bar_Menu_DisableTask,
        Bar_DisableMenu
    }

    /// <summary>
    /// Stack with its top at the end. Duplicates are allowed, so each push needs its own pop.
    /// </summary>
    protected List<State> _states = new List<State>();
    protected List<int> _depths = new List<int>();
    protected UIPanel _panel;
    protected int _baseDepth;
    protected bool _bHornState;

    private Layout_TownUIBase _mBaseLayout;
    private Layout_TownUIBase _baseLayout { get { if (_mBaseLayout == null) { _mBaseLayout = GetComponent<Layout_TownUIBase>(); } return _mBaseLayout; } }
    public GameObject heroObject { get { return _baseLayout.heroObject; } }
    public GameObject center { get { return _baseLayout.center; } }
    public GameObject horn { get { return _baseLayout.horn; } }
    public UIButton btnBindFacebook { get { return _baseLayout.btnBindFacebook; } }

    // The bar keeps its own depth and stays under the panels opened over the town: it is not one of allPanels.
    protected override bool _fixDepth
    {
        get { return true; }
    }

    // A hidden object's coroutines stop, so the refresh starts again each time the bar shows.
    protected new void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(_UpdateHotArea());
    }

    protected override void _Init()
    {
        _panel = GetComponent<UIPanel>();
        _baseDepth = _panel.depth;
        Pool.GetComponent<UIEventListener>(_baseLayout.pngPlayerIcon).onClick += _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(_baseLayout.btnSignIn).onClick += _OnClickSignIn;
        Pool.GetComponent<UIEventListener>(btnBindFacebook).onClick += _OnClickBindFacebook;
        // Filled once at init; UpdateContent and UpdatePlayerInfo refresh the values later.
        UpdatePlayerInfo();
        UpdateSignMonth();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_baseLayout.pngPlayerIcon).onClick -= _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(_baseLayout.btnSignIn).onClick -= _OnClickSignIn;
        Pool.GetComponent<UIEventListener>(btnBindFacebook).onClick -= _OnClickBindFacebook;
        // Stops the hot-area coroutine along with any other coroutine running on this object.
        StopAllCoroutines();
    }

    public void UpdateContent()
    {
        UpdatePlayerInfo();
        _UpdateSignShow();
    }

    public void UpdatePlayerInfo()
    {
        var me = PlayerManager.me;
        _baseLayout.txtPlayerCoin.text = me.playerCoin.ToString();
        _baseLayout.txtPlayerDiamond.text = me.playerDiamond.ToString();
        _baseLayout.txtPlayerLevel.text = me.playerLevel.ToString();
        _baseLayout.txtPlayerName.text = me.playerName;
        // The VIP badge shows only above level 0, but the level text is written either way.
        _baseLayout.goVIPParent.SetActive(me.playerVipLevel > 0);
        _baseLayout.vipLevel.text = me.playerVipLevel.ToString();
        UIUtil.SetPlayerIconSprite(_baseLayout.pngPlayerIcon, me.playerIcon.ToString());
        UpdatePs();
        // Called last, so an override sees every field already filled.
        _afterUpdateUserInfo();
    }

    public void UpdatePs()
    {
        // Shown as current/max, for example 80/120.
        _baseLayout.txtPlayerPhysicalStrength.text = PlayerManager.me.playerPhysicalStrength + "/" + PlayerManager.me.playerMaxPhysicalStrength;
    }

    public void UpdateSignMonth()
    {
        SignInProxy proxy = Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        // When the sign-in proxy or its daily data is missing, the previous month text stays.
        if (proxy != null && proxy.dailySignData != null)
        {
            _baseLayout.txtSignMonth.text = proxy.dailySignData.month.ToString();
        }
    }

    public virtual void PushState(State state)
    {
        _states.Add(state);
        _UpdateState();
    }

    public void PopState(State state)
    {
        // Removes the most recent occurrence of that state, which is not always the top: with [A,
        // B, A], popping B leaves [A, A]. Popping a state that is not on the stack only refreshes.
        int i = _states.LastIndexOf(state);
        if (i >= 0)
        {
            _states.RemoveAt(i);
        }
        _UpdateState();
    }

    public State GetCurrentState()
    {
        // An empty stack reads as Bar_Menu_DisableTask, the same as having that state pushed.
        return _states.Count > 0 ? _states[_states.Count - 1] : State.Bar_Menu_DisableTask;
    }

    protected virtual void _UpdateState() { }

    protected virtual void _UpdateSignShow() { }

    protected virtual void _afterUpdateUserInfo() { }

    /// <summary>
    /// The default does nothing and ends at once.
    /// </summary>
    protected virtual IEnumerator _UpdateHotArea()
    {
        yield break;
    }

    /// <summary>
    /// Protected and not hooked in this class.
    /// </summary>
    protected void _OnClickRightTownBar(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.SHOW_TOWNUI_RIGHT_BAR);
    }

    void _OnClickPlayerIcon(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_PLAYER_PANEL");
    }

    void _OnClickSignIn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SignInNote.SHOW_SIGNIN_PANEL);
    }

    void _OnClickBindFacebook(GameObject go)
    {
        // Unlike the other clicks, this one plays no click sound.
        Facade.Instance.SendNotification(TownNotes.FACEBOOK_BIND);
    }
}
