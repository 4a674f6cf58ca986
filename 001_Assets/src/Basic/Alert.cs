/*
 * Modal message box. SetAlertInfo, or one of the Show*NotEnough helpers, sets the text and the OK
 * and Cancel callbacks. OK closes the box when isClickOKToClose is set, and Cancel or a permitted
 * touch on the mask closes it. A click then runs the callback, and an optional close callback runs
 * on every close. _PreStart resets the flags each time the panel starts, and _Dispose clears the
 * handlers and all three callbacks, so callbacks must be set again for each showing.
 */
using System;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

// A message box with OK and Cancel (prefabs GUI_Alert, GUI_Alert_BtnOK, GUI_Alert_NoBtn).
public class Alert : Panel
{
    /// <summary>
    /// When false, OK runs its callback but leaves the box open. _PreStart sets it back to true, so
    /// a caller must set it after the panel starts.
    /// </summary>
    public bool isClickOKToClose = true;

    private Layout_Alert _mLayout;
    private bool _isMaskEnableTouch;
    private Action _onOK;
    private Action _onCancel;
    private Action _onClose;

    private Layout_Alert _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_Alert>(gameObject);
            }
            return _mLayout;
        }
    }

    public string content
    {
        get { return _layout.label.text; }
        set { _layout.label.text = value; }
    }

    // Touching the mask around the alert closes it, as Cancel does.
    public bool isMaskEnableTouch
    {
        get { return _isMaskEnableTouch; }
        set { _isMaskEnableTouch = value; }
    }

    protected override void _PreStart()
    {
        // The mask setting starts from the layout's own value each time the panel starts.
        _isMaskEnableTouch = _layout.isMaskEnableTouch;
        isClickOKToClose = true;
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        // The OK and Cancel buttons are optional, so layouts without them can share this class.
        // The mask handler is hooked unconditionally.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        if (_layout.btnOK != null)
        {
            Pool.GetComponent<UIEventListener>(_layout.btnOK).onClick += _OnClickOK;
        }
        if (_layout.btnCancel != null)
        {
            Pool.GetComponent<UIEventListener>(_layout.btnCancel).onClick += _OnClickCancel;
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        if (_layout.btnOK != null)
        {
            Pool.GetComponent<UIEventListener>(_layout.btnOK).onClick -= _OnClickOK;
        }
        if (_layout.btnCancel != null)
        {
            Pool.GetComponent<UIEventListener>(_layout.btnCancel).onClick -= _OnClickCancel;
        }
        // Clears the callbacks so a reused alert cannot run those of an earlier showing.
        _onOK = null;
        _onCancel = null;
        _onClose = null;
    }

    /// <summary>
    /// Cancel defaults to null, which replaces any earlier Cancel callback. The close callback is
    /// left as it was.
    /// </summary>
    public void SetAlertInfo(string text, Action onOK, Action onCancel = null)
    {
        content = text;
        _onOK = onOK;
        _onCancel = onCancel;
    }

    public void RegisterOnOK(Action onOK)
    {
        _onOK = onOK;
    }

    public void RegisterOnClose(Action onClose)
    {
        _onClose = onClose;
    }

    // OK goes to the diamond shop.
    public void ShowDiamondNotEnough(string text = null)
    {
        SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("diamond_not_enough") : text,
            () => Facade.Instance.SendNotification("SHOW_DIAMONDSHOP"));
    }

    // OK opens the coin exchange.
    public void ShowMoneyNotEnough(string text)
    {
        SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("gold_not_enough") : text,
            () => Pool.GetUI("GUI_ExchangeCoin"));
    }

    // OK opens the physical strength exchange.
    public void ShowPsNotEnough(string text = null)
    {
        SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("ps_not_enough") : text,
            () => Pool.GetUI("GUI_ExchangePhyStrength"));
    }

    private void _OnClickOK(GameObject go)
    {
        Audio.PlayClickOk();
        // The callback is taken into a local before _Close. It still runs if closing clears the
        // fields, and it runs after the box is gone, so it can open another panel.
        Action onOK = _onOK;
        if (isClickOKToClose)
        {
            // With isClickOKToClose false, neither the panel close nor the close callback happens.
            _Close();
        }
        if (onOK != null) onOK();
    }

    private void _OnClickCancel(GameObject go)
    {
        Audio.PlayClickClose();
        // Cancel closes unconditionally and then runs its callback, which may be null.
        Action onCancel = _onCancel;
        _Close();
        if (onCancel != null) onCancel();
    }

    private void _OnClickMask(GameObject go)
    {
        // A mask touch behaves like Cancel only when enabled. Otherwise it is ignored.
        if (_isMaskEnableTouch)
        {
            _OnClickCancel(go);
        }
    }

    private void _Close()
    {
        // Taken before ToClosePanel so it is still available when closing clears the callbacks. It
        // runs after the panel is closed.
        Action onClose = _onClose;
        ToClosePanel();
        if (onClose != null) onClose();
    }
}
