/*
 * Shows a confirmation message and runs caller-supplied callbacks: ConfirmInfo stores the text and
 * actions, and the buttons invoke them before closing.
 */
using Basic;
using System;
using UnityEngine;

public class BuyConfirmPanel : Panel {
    private Layout_BuyConfirmPanel _mLayout;
    private Layout_BuyConfirmPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_BuyConfirmPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel content
    {
        get
        {
            return _layout.content;
        }
    }
    private Action confirm;
    private Action cancel;

    /// <summary>
    /// Buying also goes through OnClickClose, so a supplied cancel callback runs right after
    /// confirm.
    /// </summary>
    public void OnClickBuy()
    {
        confirm();
        OnClickClose();
    }

    public void OnClickClose()
    {
        Audio.PlayClip("Close");
        if(cancel != null)
        {
            cancel();
        }
        ToClosePanel();
    }

    /// <summary>
    /// Must run before the buy button is clicked, because OnClickBuy calls confirm directly.
    /// </summary>
    public void ConfirmInfo(string _text, Action _confirm, Action _cancel = null)
    {
        content.text = _text;
        confirm = _confirm;
        cancel = _cancel;
    }
}
