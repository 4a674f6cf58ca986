/*
 * A two-button panel where OK and Cancel both hand the panel's object back to Pool and do nothing
 * else. _Init attaches the click handlers and _Dispose detaches them, so a reused panel has one
 * handler per button.
 */
using UnityEngine;
using PureMVC.Patterns;

public class BagFullPanel : Panel
{
    private Layout_BagFullPanel _mLayout;
    public BagFullPanel() { }

    private Layout_BagFullPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BagFullPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnOK { get { return _layout.btnOK; } }
    public UIButton btnCancel { get { return _layout.btnCancel; } }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
    }

    private void _OnClickBtnCancel(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void _OnClickBtnOK(GameObject go)
    {
        Pool.Recycle(gameObject);
    }


    protected override void _Dispose()
    {
        // Must mirror _Init, or a reused panel would run each handler once more for every reuse.
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
    }
}
