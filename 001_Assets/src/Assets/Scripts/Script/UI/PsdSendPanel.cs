/*
 * A pooled panel with one OK button that returns the panel to the pool. The listener is added in
 * `_Init` and removed in `_Dispose`.
 */
using UnityEngine;

public class PsdSendPanel : Panel
{
    public UIButton btnOK;
    
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    private void _OnClickBtnOK(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }
}
