/*
 * Quick-time panel in which the player taps a button that jumps to random spots. _Init computes
 * the rectangle the button may occupy and pushes the first appear action into the match. The match
 * then calls SetBtnPosition, which shows the button, counts the appearance and restarts the
 * countdown. Each click pushes another appear action, or a successful finish once the count passes
 * _iMaxClickNum. An expired countdown pushes a failed finish. OnClickFinish plays the effects,
 * waits fxTime, updates the proxy and recycles the panel.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class QtePanel : Panel
{
    // buffer
    private Layout_QtePanel _mLayout;
    private DotaMediator _dotaMediator;
    private DotaProxy _dotaProxy;
    private GameObject _objBtnPushFx;
    /// <summary>
    /// Starts at 1 and rises with each appearance. With _iMaxClickNum 3 the button appears three
    /// times, and the third click (count 4) finishes.
    /// </summary>
    private int _iCurrentNum = 1;
    private Rect _rtBtnArea = new Rect(0, 0, 0, 0);
    // methods
    private Layout_QtePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_QtePanel>();
            }
            return _mLayout;
        }
    }
    public UIButton btnQte { get { return _layout.btnQte; } }
    public UISprite btnBg { get { return _layout.btnBg; } }
    public UILabel textQte { get { return _layout.textQte; } }
    public float fRange { get { return _layout.fRange; } }
    /// <summary>
    /// fRange is a percentage, e.g. 30 becomes 0.3.
    /// </summary>
    private float _fRange { get { return fRange * 0.01f; } }
    public int _iMaxClickNum { get { return _layout._iMaxClickNum; } }
    public float leftTime { get { return _layout.leftTime; } }
    public float fBtnScale { get { return _layout.fBtnScale; } }
    public float fBtnBombScale { get { return _layout.fBtnBombScale; } }
    public float fxTime { get { return _layout.fxTime; } }
    protected override void _Init()
    {
        _iCurrentNum = 1;
        btnQte.GetComponent<UIEventListener>().onClick += _OnClick;
        SphereCollider scBtn = btnQte.GetComponentInChildren<SphereCollider>();
        Vector2 vMaxSize = _GetMaxSize();
        // With size 1000x600, range 0.3 and radius 50: x = 200 and width = 250, so x spans 200 to
        // 450. y = 250 and height = -500, so y spans 250 down to -250. The radius keeps the
        // collider inside the area.
        float x = vMaxSize.x * (0.5f - _fRange);
        float y = vMaxSize.y * 0.5f - scBtn.radius;
        float width = vMaxSize.x * _fRange - scBtn.radius;
        float height = -(vMaxSize.y - scBtn.radius * 2f);
        _rtBtnArea.Set(x, y, width, height);
        _objBtnPushFx = Pool.Get("QTE_btnPush", btnQte.transform, Vector3.zero, Quaternion.identity, Vector3.one * fBtnScale);
        // The button stays hidden until the match positions it.
        btnQte.gameObject.SetActive(false);
        _dotaMediator = Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
        _dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        MatchManager.instance.match.PushQteMatchQteBtnAppearAction(_GetRandomPosition());
    }
    public void SetBtnPosition(Vector3 position)
    {
        btnQte.transform.localPosition = position;
        if(!btnQte.gameObject.activeSelf) btnQte.gameObject.SetActive(true);
        _iCurrentNum ++;
        // The countdown is started and stopped by name string, which lets this restart replace the
        // running timer.
        StopCoroutine("_UpdateTime");
        StartCoroutine("_UpdateTime");
    }
    private void _OnClick(GameObject go)
    {
        // Clicks during a replay push nothing.
        if (!_dotaProxy.isReplay)
        {
            if (_iCurrentNum <= _iMaxClickNum)
                MatchManager.instance.match.PushQteMatchQteBtnAppearAction(_GetRandomPosition());
            else
                MatchManager.instance.match.PushQteMatchQteClickFinish(true);
        }
    }
    public void OnClickFinish()
    {
        StopCoroutine("_UpdateTime");
        StartCoroutine("_OnClickFinish");
    }
    IEnumerator _OnClickFinish()
    {
        btnQte.gameObject.SetActive(false);
        Audio.PlayClip("qte");
        GameObject btnFx = Pool.Get("QTE_Btn_fx", Scene.Instance.uiLayer2D);
        btnFx.gameObject.transform.localPosition = btnQte.gameObject.transform.localPosition;
        GameObject btnScale = Pool.Get("QTE_btnAnimation", Scene.Instance.uiLayer2D);
        btnScale.transform.localPosition = btnQte.gameObject.transform.localPosition;
        yield return new WaitForSeconds(fxTime);
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        proxy.isQteFinish = true;
        // One QTE use is consumed only after the effects finish, just before the panel is
        // recycled.
        proxy.canDoQteTimes -- ;
        Pool.Recycle(btnScale);
        Pool.Recycle(btnFx);
        Pool.Recycle(gameObject);
    }
    protected override void _Dispose()
    {
        btnQte.GetComponent<UIEventListener>().onClick -= _OnClick;
    }
    IEnumerator _UpdateTime()
    {
        float waitTime = 0f;
        while(true)
        {
            yield return null;
            waitTime += Time.deltaTime;

            // The ring drains from 1 to 0 over leftTime. For example, with leftTime 2, after 0.5 s
            // the fill is 0.75.
            btnBg.fillAmount = Mathf.Max(0f, 1f - waitTime / leftTime);

            if(waitTime > leftTime)
                break;
        }
        // Reaching the limit without a click reports a failed finish.
        MatchManager.instance.match.PushQteMatchQteClickFinish(false);
    }
    private Vector3 _GetRandomPosition()
    {
        Vector3 vPos = Vector3.zero;
        vPos.x = Random.Range(_rtBtnArea.xMin, _rtBtnArea.xMax);
        vPos.y = Random.Range(_rtBtnArea.yMin, _rtBtnArea.yMax);
        return vPos;
    }
}
