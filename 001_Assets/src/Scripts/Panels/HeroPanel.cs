/*
 * Hero selection list filtered by position: all, front, middle or back. The upper grid lists
 * heroes that can be called, then owned heroes. A separator is placed below it, and a lower grid
 * lists heroes not yet owned. Each tab button sets the filter, rebuilds both grids, outlines its
 * tab sprite through MutualDepthController, and resets the scroll view. _Init pushes a town UI
 * state that _Dispose pops.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 英雄选择界面
/// </summary>
public class HeroPanel : Panel
{
    private Layout_HeroPanel _mLayout;
    /// <summary>
    /// Created in _InitLayerManager with the four tab sprites; Outline marks the chosen tab, and
    /// Reset is called on dispose.
    /// </summary>
    private MutualDepthController _layerManager;
    private HeroProxy.FilterType _filterType;

    private Layout_HeroPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroPanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx getPhalanx { get { return _layout.getPhalanx; } }
    public AsynPhalanx getUnPhalanx { get { return _layout.getUnPhalanx; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UIButton btnWebClose { get { return _layout.btnWebClose; } }
    public UIScrollView uiScrollView { get { return _layout.uiScrollView; } }
    public UIButton btnAll { get { return _layout.btnAll; } }
    public UIButton btnFront { get { return _layout.btnFront; } }
    public UIButton btnMiddle { get { return _layout.btnMiddle; } }
    public UIButton btnBack { get { return _layout.btnBack; } }
    public UISprite imgAll { get { return _layout.imgAll; } }
    public UISprite imgFront { get { return _layout.imgFront; } }
    public UISprite imgMiddle { get { return _layout.imgMiddle; } }
    public UISprite imgBack { get { return _layout.imgBack; } }
    public UISprite imgSeparate { get { return _layout.imgSeparate; } }
    public GameObject objSeparate { get { return _layout.objSeparate; } }
    public int offset { get { return _layout.offset; } }
    public Color hoverColor { get { return _layout.hoverColor; } }
    public string outlineSprite { get { return _layout.outlineSprite; } }
    public int outlineOffsetWidth { get { return _layout.outlineOffsetWidth; } }

    public HeroProxy proxy { get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

    protected override void _Init()
    {
        // The filter returns to All each time the panel initializes. The layer manager must be
        // built before the Outline call below.
        _filterType = HeroProxy.FilterType.All;
        _InitLayerManager();

        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnAll).onClick += OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(btnFront).onClick += onClickBtnFront;
        Pool.GetComponent<UIEventListener>(btnMiddle).onClick += onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(btnBack).onClick += onClickBtnBack;

        _layerManager.Outline(imgAll, offset, true);
        // This push is matched by a POP of the same state in _Dispose.
        PureMVC.Patterns.Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        // btnWebClose may be unassigned; Unity's object-to-bool check skips it then.
        if (btnWebClose)
            btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
        uiScrollView.ResetPosition();
        UpdateContent();
    }

    protected override void _Dispose()
    {
        _layerManager.Reset();
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnAll).onClick -= OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(btnFront).onClick -= onClickBtnFront;
        Pool.GetComponent<UIEventListener>(btnMiddle).onClick -= onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(btnBack).onClick -= onClickBtnBack;
        PureMVC.Patterns.Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    private void _InitLayerManager()
    {
        _layerManager = new MutualDepthController();
        _layerManager.Add(imgAll, outlineSprite, outlineOffsetWidth);
        _layerManager.Add(imgFront, outlineSprite, outlineOffsetWidth);
        _layerManager.Add(imgMiddle, outlineSprite, outlineOffsetWidth);
        _layerManager.Add(imgBack, outlineSprite, outlineOffsetWidth);
    }

    /// <summary>
    /// Public overload so other code can close the panel; the private handler ignores its argument.
    /// </summary>
    public void OnClickBtnClose()
    {
        OnClickBtnClose(gameObject);
    }

    private void OnClickBtnClose(GameObject go)
    {
        // The panel does not hide itself. A listener for HIDE_HERO_PANEL does that.
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Audio.PlayClickClose();
    }

    /// <summary>
    /// Each tab handler runs the same order: set the filter, rebuild, outline the tab, reset
    /// scroll, then play the click sound.
    /// </summary>
    private void OnClickBtnAll(GameObject go)
    {
        _filterType = HeroProxy.FilterType.All;
        UpdateContent();
        _layerManager.Outline(imgAll, offset, true);
        uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnFront(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Front;
        UpdateContent();
        _layerManager.Outline(imgFront, offset, true);
        uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnMiddle(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Middle;
        UpdateContent();
        _layerManager.Outline(imgMiddle, offset, true);
        uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnBack(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Back;
        UpdateContent();
        _layerManager.Outline(imgBack, offset, true);
        uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Order matters: _ShowOwnHeroes places the separator, and _SetSeparate then places the lower
    /// grid relative to it.
    /// </summary>
    public void UpdateContent()
    {
        _ShowOwnHeroes();
        _SetSeparate();
        _ShowNotOwnHeroes();
        // The vertical scroll bar is made fully transparent after every rebuild.
        uiScrollView.verticalScrollBar.alpha = 0;
    }

    private void _ShowOwnHeroes()
    {
        List<HeroData> canCallHeroes = proxy.GetFilterCanCallHeroes(_filterType);
        List<HeroData> ownHeroes = proxy.GetFilterHeroes(_filterType);
        // Callable heroes are listed first, so they appear ahead of owned ones in the upper grid.
        canCallHeroes.AddRange(ownHeroes);

        // Two heroes per row, rounded up: 5 heroes make 3 rows, 4 make 2, and none makes 0.
        int itemCount = canCallHeroes.Count % 2 == 0 ? canCallHeroes.Count / 2 : canCallHeroes.Count / 2 + 1;
        getPhalanx.Build<GetHeroItem, HeroData>(itemCount, 2, canCallHeroes.ToArray());

        // 分隔栏的坐标
        objSeparate.transform.localPosition =
            new Vector3(0,
            getPhalanx.transform.localPosition.y - itemCount * getPhalanx.spacing.y,
            0);
    }

    private void _ShowNotOwnHeroes()
    {
        List<HeroData> uncalledHeroes = proxy.GetFilterNotOwnHeroes(_filterType);
        // Same two-per-row rounding as the owned grid.
        int itemCount = uncalledHeroes.Count % 2 == 0 ? uncalledHeroes.Count / 2 : uncalledHeroes.Count / 2 + 1;
        getUnPhalanx.Build<UnHeroItem, HeroData>(itemCount, 2, uncalledHeroes.ToArray());
    }

    private void _SetSeparate()
    {
        // The lower grid starts half the separator's height plus half a row's spacing below it.
        // Separator y -250, height 40 and spacing 150 give -250 - 20 - 75 = -345. Odd heights
        // round down through integer division.
        getUnPhalanx.transform.localPosition =
            new Vector3(getUnPhalanx.transform.localPosition.x,
            objSeparate.transform.localPosition.y - imgSeparate.height / 2  - getUnPhalanx.spacing.y / 2f,
            0);
    }
}
