/*
 * Lists heroes so that one goods can be applied to them, and sends the collected uses when the
 * panel is closed. UpdateContent fills a two-column grid and passes this panel to each cell.
 * usedDict holds counts keyed by int, and _OnClickClose turns each entry into one use_goods
 * notification before hiding the panel. _Init clears the collected state for each opening.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class HeroChosePanel : Panel
{
    private Dictionary<int, int> _usedDict = new Dictionary<int, int>();
	private Layout_HeroChosePanel _mLayout;
    private Layout_HeroChosePanel _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_HeroChosePanel>();
            return _mLayout;
        }
    }

    public PhalanxBox heros
    {
        get { return _layout.heros; }
    }

    public UIButton closeBtn
    {
        get { return _layout.closeBtn; }
    }

    /// <summary>
    /// Looked up from the facade on every access rather than cached.
    /// </summary>
    private HeroProxy proxy
    {
        get 
        {
            return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; 
        }
    }

    private HeroProxy.FilterType _filterType;

    private int _usedNum;
    public int usedNum
    {
        get { return _usedNum; }
        set{ _usedNum = value; }
    }

    private int _usingItemId;
    public Dictionary<int, int> usedDict
    {
        get { return _usedDict; }
        set{ _usedDict = value; }
    }

    public int usingItemId
    {
        get { return _usingItemId; }
        private set { _usingItemId = value; }
    }

    protected override void _Init()
    {
        base._Init();
        usedNum = 0;
        // A fresh dictionary for each opening keeps counts from an earlier session from being sent
        // again on the next close.
        usedDict = new Dictionary<int, int>();
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickClose;
    }

    public void UpdateContent(int goodsId)
    {
        List<HeroData> heroes = proxy.GetFilterHeroes(_filterType);
        usingItemId = goodsId;
        
        // The first argument is the hero count halved and rounded up: 5 heroes pass 3, 2 and 5.
        heros.Reset(Mathf.CeilToInt(heroes.Count / 2.0f), 2, heroes.Count);
        for (int i = 0; i < heroes.Count; i++)
        {
            GetHeroItemChose item = Pool.GetComponent<GetHeroItemChose>(heros.items[i]);
            item.Init(this, heroes[i]);
            item.index = i;
        }

        GetComponentInChildren<UIScrollView>().ResetPosition();
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Each entry becomes one message {key, usingItemId, count}. An empty dictionary sends no
        // use message, and the panel just hides.
        foreach (int usedItem in usedDict.Keys)
        {
            Facade.Instance.SendNotification("use_goods", new int[] { usedItem, usingItemId, usedDict[usedItem]}); 
        }
        Facade.Instance.SendNotification("BACKPACK_HIDE_CHOSE_HERO_PANEL");
    }
}
