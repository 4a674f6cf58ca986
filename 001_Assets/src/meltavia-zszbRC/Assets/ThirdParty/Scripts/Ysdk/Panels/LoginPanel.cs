/*
 * Account-entry panel: pressing OK copies the input field's text into GameConfig.PLATFORMACCOUNT,
 * runs the callback given to RegistOnClose once and clears it, then returns the panel to the pool.
 * _Init attaches the click handler and _Dispose detaches it.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoginPanel : Panel
{
    private Layout_LoginPanel _mLayout;
    private Layout_LoginPanel _layout { get { if (_mLayout == null)_mLayout = GetComponent<Layout_LoginPanel>(); return _mLayout; } }
    public UIInput txtAccount { get { return _layout.txtAccount; } }
    public UIButton btnOK { get { return _layout.btnOK; } }
    public UIWidget[] widgets { get { return _layout.widgets; } }

    private Action _onClose;
    protected void Awake()
    {
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    IEnumerator _DelayLogin()
    {
        // Hidden for 5.3 seconds, then every widget is made transparent before the panel reappears
        // so the fade-in starts from zero.
        gameObject.SetActive(false);
        yield return new WaitForSeconds(5.3f);

        foreach (var w in widgets)
        {
            w.alpha = 0;
        }

        gameObject.SetActive(true);
        StartCoroutine(_FadeIn(widgets));
    }

    /// <summary>
    /// Every widget gets the same alpha Lerp(0, 1, time), so all are fully shown after about one
    /// second; the loop ends once the last widget's alpha is at least 1.
    /// </summary>
    IEnumerator _FadeIn(UIWidget[] widgets)
    {
        float time = 0;
        bool isWhile = true;
        while (isWhile)
        {
            yield return null;
            time += Time.deltaTime;
            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].alpha = Mathf.Lerp(0, 1, time);
                if (i == widgets.Length - 1 && widgets[i].alpha >= 1)
                {
                    isWhile = false;
                }
            }
        }
    }

    public void RegistOnClose(Action onClose)
    {
        _onClose = onClose;
    }

    private void _OnClickBtnOK(GameObject go)
    {
        GameConfig.PLATFORMACCOUNT = this.txtAccount.value;
        if (this._onClose != null)
        {
            _onClose();
            _onClose = null;
        }
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }
}
