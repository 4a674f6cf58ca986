/*
 * Hosts five ranking tabs inside one popup panel. Each left-side button shows its own container,
 * hides the other four, disables itself and asks that container's component to refresh.
 * _InitReference finds the button and container references by child name, _InitListener hooks the
 * click handlers, and _Dispose removes the same six handlers. The Go... methods let outside code
 * open a tab directly by calling the matching click handler. Assigning the parent panel switches
 * its buff effects off, and closing the panel switches them back on.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;

/// <summary>
/// 排行榜
/// </summary>
public class AllRankPanel : Panel
{
    /// <summary>
    /// Badge sprite names that the rank containers and rows assign to ranks 1, 2 and 3.
    /// </summary>
    public const string FIRSTSP = "gh02";

    public const string SECONDSP = "gh03";

    public const string THIRDSP = "gh04";

    /// <summary>
    /// Row background sprite names. The activity rank rows pick one per rank, with FOURTH_BG for
    /// every rank outside 1–3.
    /// </summary>
    public const string FIRST_BG = "gh25";

    public const string SECOND_BG = "gh24";

    public const string THIRD_BG = "gh23";

    public const string FOURTH_BG = "gh22";

    public const string LEFT_DEFAULT_BG = "gh05";

    public const string CLICKED_BG = "gh12";

    private UIButton _btn5ActiveRank;

    private UIButton _btn4GuildRank;

    private UIButton _btn3PersionalRank;

    private UIButton _btn2GuildMonthScoreRank;

    private UIButton _btn1PVPRank;

    private UIButton _btnClose;

    private Transform _con1PVP;

    private Transform _con2MonthScore;

    private Transform _con3PersonalRank;

    private Transform _con4GuildRank;

    private Transform _con5ActiveRank;

    /// <summary>
    /// Stays null until set from outside, which is why the close handler checks it before use.
    /// </summary>
    private GuildFightPanel _parent;

    public GuildFightPanel parent
    {
        get{ return _parent; }
        // Expects a non-null value, because the setter calls straight into it to deactivate buff
        // effects; the close button later reactivates them.
        set
        {
            _parent = value;

            _parent.DeActivateBuffEffects();
        }
    }

    /// <summary>
    /// Tab buttons in display order (PVP, month score, personal, guild, active). _OnClickLeft walks
    /// this list to mark which tab is selected.
    /// </summary>
    private List<UIButton> leftBtns;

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

    public void UpdateRankPanel()
    {
    }

    void _InitReference()
    {
        // The true argument includes inactive children, so the buttons and containers of hidden
        // tabs are found too.
        var btns = GetComponentsInChildren<UIButton>(true);

        _btn5ActiveRank = UIUtil.GetComponentByName<UIButton>(btns, "btn5ActiveRank");
        _btn4GuildRank = UIUtil.GetComponentByName<UIButton>(btns, "btn4GuildRank");
        _btn3PersionalRank = UIUtil.GetComponentByName<UIButton>(btns, "btn3PersionalRank");
        _btn2GuildMonthScoreRank = UIUtil.GetComponentByName<UIButton>(btns, "btn2GuildMonthScoreRank");
        _btn1PVPRank = UIUtil.GetComponentByName<UIButton>(btns, "btn1PVPRank");
        _btnClose = UIUtil.GetComponentByName<UIButton>(btns, "btnClose");

        var tfs = GetComponentsInChildren<Transform>(true);

        _con1PVP = UIUtil.GetComponentByName<Transform>(tfs, "con1PVP");
        _con2MonthScore = UIUtil.GetComponentByName<Transform>(tfs, "con2MonthScore");
        _con3PersonalRank = UIUtil.GetComponentByName<Transform>(tfs, "con3PersonalRank");
        _con4GuildRank = UIUtil.GetComponentByName<Transform>(tfs, "con4GuildRank");
        _con5ActiveRank = UIUtil.GetComponentByName<Transform>(tfs, "con5ActiveRank");

        // Any earlier list is emptied and replaced, so calling this again leaves no duplicate
        // buttons in leftBtns.
        if (leftBtns != null)
        {
            leftBtns.Clear();
        }

        leftBtns = new List<UIButton>();

        leftBtns.Add(_btn1PVPRank);
        leftBtns.Add(_btn2GuildMonthScoreRank);
        leftBtns.Add(_btn3PersionalRank);
        leftBtns.Add(_btn4GuildRank);
        leftBtns.Add(_btn5ActiveRank);
    }

    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btn5ActiveRank).onClick += _OnClickBtn5ActiveRank;
        Pool.GetComponent<UIEventListener>(_btn4GuildRank).onClick += _OnClickBtn4GuildRank;
        Pool.GetComponent<UIEventListener>(_btn3PersionalRank).onClick += _OnClickBtn3PersionalRank;
        Pool.GetComponent<UIEventListener>(_btn2GuildMonthScoreRank).onClick += _OnClickBtn2GuildMonthScoreRank;
        Pool.GetComponent<UIEventListener>(_btn1PVPRank).onClick += _OnClickBtn1PVPRank;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
    }

    /// <summary>
    /// Each tab handler activates its container before calling UpdateContent. In Unity, a component
    /// on a GameObject that has never been active has not run Awake. Activating first lets the
    /// container cache its widgets and register its network listener before it is asked to refresh.
    /// The go argument is unused, which is why the Go... methods can pass null.
    /// </summary>
    void _OnClickBtn5ActiveRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(true);

        _OnClickLeft(_btn5ActiveRank);

        Pool.GetComponent<AllRankContainer5ActivityRank>(_con5ActiveRank).UpdateContent();
    }

    void _OnClickBtn4GuildRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(true);
        _con5ActiveRank.transform.gameObject.SetActive(false);

        _OnClickLeft(_btn4GuildRank);

        Pool.GetComponent<AllRankContainer4GuildRank>(_con4GuildRank).UpdateContent();
    }

    void _OnClickBtn3PersionalRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(true);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);

        _OnClickLeft(_btn3PersionalRank);

        Pool.GetComponent<AllRankContainer3PersionalRank>(_con3PersonalRank).UpdateContent();
    }

    void _OnClickBtn2GuildMonthScoreRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(true);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);

        _OnClickLeft(_btn2GuildMonthScoreRank);

        Pool.GetComponent<AllRankContainer2MonthScore>(_con2MonthScore).UpdateContent();
    }

    void _OnClickBtn1PVPRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(true);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);

        _OnClickLeft(_btn1PVPRank);

        Pool.GetComponent<AllRankContainer1PVP>(_con1PVP).UpdateContent();
    }

    /// <summary>
    /// Closes first, then restores the parent's buff effects that the parent setter turned off.
    /// </summary>
    private void _OnClickBtnClose(GameObject go)
    {
        ToClosePanel();
        if (null != parent)
            parent.ActivateBuffEffects();
    }

    /// <summary>
    /// Unhooks exactly the six handlers added in _InitListener, so after disposal the button
    /// listeners no longer call into this panel.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btn5ActiveRank).onClick -= _OnClickBtn5ActiveRank;
        Pool.GetComponent<UIEventListener>(_btn4GuildRank).onClick -= _OnClickBtn4GuildRank;
        Pool.GetComponent<UIEventListener>(_btn3PersionalRank).onClick -= _OnClickBtn3PersionalRank;
        Pool.GetComponent<UIEventListener>(_btn2GuildMonthScoreRank).onClick -= _OnClickBtn2GuildMonthScoreRank;
        Pool.GetComponent<UIEventListener>(_btn1PVPRank).onClick -= _OnClickBtn1PVPRank;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
    }

    /// <summary>
    /// Opens the guild tab from code exactly as a click would. GoPvpRank and
    /// GoPersonalRobbedResourcesRank follow the same pattern for their tabs.
    /// </summary>
    public void goGuildRank()
    {
        _OnClickBtn4GuildRank(null);   
    }

    public void GoPvpRank()
    {
        _OnClickBtn1PVPRank(null);
    }

    internal void GoPersonalRobbedResourcesRank()
    {
        _OnClickBtn3PersionalRank(null);
    }

    /// <summary>
    /// Disabling the chosen button keeps the current tab from being clicked again and marks it as
    /// selected. Example: a target of _btn3PersionalRank leaves buttons 1, 2, 4 and 5 enabled and
    /// button 3 disabled. A target missing from leftBtns, such as _btnClose, would leave all five
    /// enabled.
    /// </summary>
    private void _OnClickLeft(UIButton target)
    {
        foreach (var item in leftBtns)
        {
            if (item == target)
            {
                item.isEnabled = false;
            }
            else
            {
                item.isEnabled = true;
            }
        }
    }
}
