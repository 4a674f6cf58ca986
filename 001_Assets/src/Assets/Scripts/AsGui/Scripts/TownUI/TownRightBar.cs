/*
 * Slide-out town menu holding the hero, backpack, activity and task entries. _Init slides the
 * pieces in with tweens, wires the buttons and shows each entry only when its manager allows
 * operation. When other panels are open, it also places a click-catching mask under the bar. Each
 * entry button hides this bar and any competing panels through PureMVC notifications before asking
 * for its own panel. Collapsing plays the tweens in reverse and then hides the bar by
 * notification. _Dispose undoes _Init: it resets positions, recycles the mask and unhooks every
 * handler that _Init added.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;

public class TownRightBar : Panel {

    private Layout_TownRightBar _mLayout;
    /// <summary>
    /// Looks up the layout component once and caches it, and every public accessor below reads
    /// through it.
    /// </summary>
    private Layout_TownRightBar _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_TownRightBar>(); } return _mLayout; } }
    public GameObject goShowMain { get { return _layout.goShowMain; } }
    public GameObject goShowActivity { get { return _layout.goShowActivity; } }
    public GameObject goShowHero { get { return _layout.goShowHero; } }
    public GameObject goShowTask { get { return _layout.goShowTask; } }
    public UIButton btnUp { get { return _layout.btnUp; } }
    public UIButton btnHero { get { return _layout.btnHero; } }
    public UIButton btnBackPack { get { return _layout.btnBackPack; } }
    public UIButton btnActivity { get { return _layout.btnActivity; } }
    public UIButton btnTask { get { return _layout.btnTask; } }
    public TweenPosition tweenBg { get { return _layout.tweenBg; } }
    public TweenPosition tweenHero { get { return _layout.tweenHero; } }
    public TweenPosition tweenBackPackage { get { return _layout.tweenBackPackage; } }
    public TweenPosition tweenTask { get { return _layout.tweenTask; } }
    public TweenPosition tweenActivity { get { return _layout.tweenActivity; } }
    public Vector2 maskOffset { get { return _layout.maskOffset; } }
    public bool shieldSomeFunction { get { return _layout.shieldSomeFunction; } }
    GameObject _barMask = null;

    void OnEnable()
    {
        base.OnEnable();
    }

    public void SetBtnEnable(TownUIBase.State state)
    {
       
    }
    protected override void _Init()
    {
        tweenBg.PlayForward();
        tweenHero.PlayForward();
        tweenBackPackage.PlayForward();
        tweenTask.PlayForward();
        tweenActivity.PlayForward();

        // A mask is needed only when some panel other than a TownRightBar is open. With only
        // [TownRightBar] open, 1 > 1 fails; with [TownRightBar, backpack], 2 > 1 holds.
        if (allPanels.Count>(allPanels.Exists(p => p is TownRightBar) ? 1 : 0))
        {
            _barMask = Pool.GetUI("GUI_Mask");

            // 根据面板调整大小
            Vector2 size = _GetMaxSize()+ maskOffset;
            // Sprite and collider both take the size from _GetMaxSize plus maskOffset, and the
            // sprite gets it truncated to whole pixels.
            UISprite sprite = _barMask.GetComponent<UISprite>();
            sprite.width = (int)size.x;
            sprite.height = (int)size.y;
            BoxCollider collider = _barMask.GetComponent<BoxCollider>();
            collider.center = new Vector3(0, 0, 1);
            collider.size = new Vector3(size.x, size.y, 1);

            // Depth grows with the number of open panels, so two panels give 5 + 2 * 5 = 15.
            _barMask.GetComponent<UIPanel>().depth = 5 + allPanels.Count * 5;
            // Clicking the mask collapses the bar exactly like the up button.
            Pool.GetComponent<UIEventListener>(_barMask).onClick += _OnBtnUpClick;
        }
        Pool.GetComponent<UIEventListener>(btnUp).onClick+=_OnBtnUpClick;
        Pool.GetComponent<UIEventListener>(btnHero).onClick += _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick += _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick += _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick += _OnBtnTaskClick;
        // Each entry marker shows only when its manager allows operation. goShowMain shows when at
        // least one of the three does.
        bool activityShow = TaskManager.instance.CanActivityOperate();
        bool taskShow = TaskManager.instance.CanTaskOperate();
        bool heroShow = HeroManager.instance.CanOperate();
        goShowActivity.gameObject.SetActive(activityShow);
        goShowTask.gameObject.SetActive(taskShow);
        goShowHero.gameObject.SetActive(heroShow);
        goShowMain.gameObject.SetActive(heroShow || activityShow || taskShow);
    }
    protected override void _Dispose()
    {
        // Puts every tweened piece back at fixed local positions before the handlers are removed.
        tweenBg.transform.localPosition = new Vector3(-49.99988f, 310.3f, 0);
        tweenHero.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenBackPackage.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenTask.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenActivity.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        if (_barMask != null)
        {
            // The mask handler is removed before the mask goes back to the pool. The field is then
            // cleared so a later _Dispose skips this block.
            Pool.GetComponent<UIEventListener>(_barMask).onClick -= _OnBtnUpClick;
            Pool.Recycle(_barMask);
            _barMask = null;
        }
        Pool.GetComponent<UIEventListener>(btnUp).onClick -= _OnBtnUpClick;
        Pool.GetComponent<UIEventListener>(btnHero).onClick -= _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick -= _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick -= _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick -= _OnBtnTaskClick;
    }

    void _OnBtnTaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        // Task and activity buttons open the same task panel, passing 2 or 1 as the notification
        // body.
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
    }
    void _OnBtnActivityClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 1);
    }

    void _OnBtnBackPackClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("SHOW_BACKPACK");

    }

    void _OnBtnHeroClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
       
    }

    void _OnBtnUpClick(GameObject go)
    {
        // Touch stays disabled from here until _WaitDispose calls EnableTouch, so further clicks
        // are blocked while the shortened 0.1-second reverse slide plays.
        DisableTouch();
        Audio.PlayClickOk();
        tweenBg.duration = 0.1f;
        tweenHero.duration = 0.1f;
        tweenBackPackage.duration = 0.1f;
        tweenTask.duration = 0.1f;
        tweenActivity.duration = 0.1f;
        tweenBg.PlayReverse();
        tweenHero.PlayReverse();
        tweenBackPackage.PlayReverse();
        tweenTask.PlayReverse();
        tweenActivity.PlayReverse();
        StartCoroutine(_WaitDispose());
    }

    IEnumerator _WaitDispose()
    {
        // Yields once, then sends the hide notification and re-enables touch in that order.
        yield return tweenBg.duration;
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        EnableTouch();
    }
}
