/*
 * Shows a single notice label over a mask: SetNotice fills the text, and a click on the mask hands
 * the panel's object back to Pool, with the mask hook added in _Opened and removed in _Dispose.
 */
using UnityEngine;

public class ShopNotice : Panel
{
    Layout_ShopNotice _mLayout;
    Layout_ShopNotice _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = this.GetComponent<Layout_ShopNotice>();
            }

            return _mLayout;
        }
    }
    public UILabel m_LabNotice { get { return _layout.m_LabNotice; } }


    protected override void _Opened()
    {
        base._Opened();

        if (null != Mask)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += OnClickMask;
        }
    }

    protected override void _Dispose()
    {
        if (null != Mask)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClickMask;
        }
    }

    public void OnClickMask(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }

    public void SetNotice(string notice)
    {
        m_LabNotice.text = notice;
    }

}
