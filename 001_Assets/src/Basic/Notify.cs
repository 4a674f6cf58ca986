/*
 * A modal notice with a mask: SetNotify fills the text and stores an optional callback, and
 * pressing OK plays the click sound, closes the panel and then runs that callback.
 */
using System;
using Basic.Managers;
using UnityEngine;

// A short notice with one OK button (prefab GUI_Notify).
public class Notify : Panel
{
    public UILabel label;
    public UIButton btnOK;

    private Action _onOK;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickOK;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickOK;
        _onOK = null;
    }

    public void SetNotify(string text, Action onOK = null)
    {
        label.text = text;
        _onOK = onOK;
    }

    private void _OnClickOK(GameObject go)
    {
        Audio.PlayClickOk();
        // Read before closing, since closing runs _Dispose, which clears _onOK.
        Action onOK = _onOK;
        ToClosePanel();
        if (onOK != null) onOK();
    }
}
