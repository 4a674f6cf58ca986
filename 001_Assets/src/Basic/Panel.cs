using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

// Base of the UI panels. Activating a panel (Pool.GetUI) opens it: _PreStart, depth and mask, _Init,
// then _Inited the next frame and _Opened once it has popped out. Deactivating it (Pool.Recycle)
// closes it: _Dispose. While justHide is set, deactivating and activating only hide and show it.
public class Panel : MonoBehaviour
{
    // The open panels, oldest first: all of them, and those whose depth follows the others.
    public static List<Panel> allPanelsWithFixDepth = new List<Panel>();
    public static List<Panel> allPanels = new List<Panel>();

    public bool justHide;

    protected float popOutTime = 0.3f;

    private Layout_Panel _mPanelLayout;
    private GameObject _mask;

    private Layout_Panel _panelLayout
    {
        get
        {
            if (_mPanelLayout == null)
            {
                _mPanelLayout = Pool.GetComponent<Layout_Panel>(gameObject);
            }
            return _mPanelLayout;
        }
    }

    protected bool isPopup
    {
        get { return _panelLayout.isPopup; }
        set { _panelLayout.isPopup = value; }
    }

    protected bool hasMask
    {
        get { return _panelLayout.hasMask; }
        set { _panelLayout.hasMask = value; }
    }

    // A panel whose depth is set in its prefab and left alone.
    protected virtual bool _fixDepth
    {
        get { return false; }
    }

    // The mask behind the panel, once shown.
    protected GameObject Mask
    {
        get { return _mask; }
    }

    protected void Awake()
    {
        Pool.GetComponent<UIPanel>(gameObject);
    }

    protected void OnEnable()
    {
        if (justHide)
        {
            return;
        }
        allPanelsWithFixDepth.Add(this);
        if (!_fixDepth)
        {
            allPanels.Add(this);
        }
        _PreStart();
        if (!_fixDepth)
        {
            AdjustPanelDepth();
        }
        if (hasMask)
        {
            MaskShow();
        }
        else
        {
            MaskHide();
        }
        _Init();
        StartCoroutine(_Open());
    }

    protected void OnDisable()
    {
        if (justHide)
        {
            return;
        }
        allPanelsWithFixDepth.Remove(this);
        allPanels.Remove(this);
        _Dispose();
    }

    protected virtual void OnDestroy()
    {
        allPanelsWithFixDepth.Remove(this);
        allPanels.Remove(this);
    }

    private IEnumerator _Open()
    {
        yield return null;
        _Inited();
        if (isPopup)
        {
            yield return new WaitForSeconds(popOutTime);
        }
        _Opened();
    }

    protected virtual void _PreStart() { }
    protected virtual void _Init() { }
    protected virtual void _Inited() { }
    protected virtual void _Opened() { }
    protected virtual void _Dispose() { }

    public void ToClosePanel()
    {
        Pool.Recycle(gameObject);
    }

    protected void SendNotification(string name, object body = null)
    {
        Facade.Instance.SendNotification(name, body);
    }

    public void EnableTouch()
    {
        UICamera.disableTouch = false;
    }

    public void DisableTouch()
    {
        UICamera.disableTouch = true;
    }

    // Puts the panel above the other open panels; returns the highest depth it now uses.
    public int AdjustPanelDepth()
    {
        int top = 0;
        foreach (Panel panel in allPanels)
        {
            if (panel != this && panel != null)
            {
                foreach (UIPanel uiPanel in panel.GetComponentsInChildren<UIPanel>(true))
                {
                    top = Mathf.Max(top, uiPanel.depth);
                }
            }
        }

        UIPanel[] mine = GetComponentsInChildren<UIPanel>(true);
        int lowest = int.MaxValue;
        foreach (UIPanel uiPanel in mine)
        {
            lowest = Mathf.Min(lowest, uiPanel.depth);
        }
        int highest = top;
        foreach (UIPanel uiPanel in mine)
        {
            uiPanel.depth += top + 1 - lowest;
            highest = Mathf.Max(highest, uiPanel.depth);
        }
        return highest;
    }

    // How far a panel's full-screen background reaches past the screen's edges.
    protected Vector2 _maskOffset = new Vector2(4f, 4f);

    // A full-screen blocker behind the panel's widgets.
    protected void MaskShow()
    {
        if (_mask == null)
        {
            _mask = Pool.Get("GUI_Mask", transform);
        }
        _mask.SetActive(true);
    }

    protected void MaskHide()
    {
        if (_mask != null)
        {
            _mask.SetActive(false);
        }
    }

    // The UI's size in UI units at this screen's aspect.
    protected Vector2 _GetMaxSize()
    {
        Vector2 max = Vector2.zero;
        if (AspectUtility.screenWidth * GameConfig.UISIZE.y > AspectUtility.screenHeight * GameConfig.UISIZE.x)
        {
            max.x = GameConfig.UISIZE.y * AspectUtility.screenWidth / AspectUtility.screenHeight;
            max.y = GameConfig.UISIZE.y;
        }
        else
        {
            max.x = GameConfig.UISIZE.x;
            max.y = GameConfig.UISIZE.x * AspectUtility.screenHeight / AspectUtility.screenWidth;
        }
        return max;
    }
}
