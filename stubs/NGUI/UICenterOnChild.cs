// Stand-in for NGUI 3.x (the UI kit, which can't be had here) with the project's additions (onMoveFinished, CenterOnCustom):
// centres the scroll view on a child, then reports it on the next frame as NGUI's spring does when it arrives;
// at its start and when a drag of its scroll view ends, on the child nearest to the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;
    public OnFinished onMoveFinished;

    private GameObject _centered;
    private bool _moved;
    private UIScrollView _scrollView;

    public GameObject centeredObject
    {
        get { return _centered; }
    }

    private void Start()
    {
        Recenter();
    }

    private void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    // Centres on the active child nearest to the centre of the scroll view's panel; the first time, joins the view's drags.
    public void Recenter()
    {
        if (_scrollView == null)
        {
            _scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (_scrollView == null)
            {
                return;
            }
            _scrollView.onDragFinished += OnDragFinished;
        }
        Vector3[] corners = _scrollView.GetComponent<UIPanel>().worldCorners;
        Vector3 centre = Vector3.Lerp(corners[0], corners[2], 0.5f);
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            float distance = (t.position - centre).sqrMagnitude;
            if (t.gameObject.activeInHierarchy && distance < min)
            {
                min = distance;
                closest = t;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    public void CenterOn(Transform target)
    {
        CenterOnCustom(target, 0.5f);
    }

    // Moves the panel so that the target sits at that fraction across its clip region (0.5: the centre).
    public void CenterOnCustom(Transform target, float ratio)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null)
        {
            return;
        }
        _centered = target.gameObject;
        Vector3[] corners = panel.worldCorners;
        Transform pt = panel.transform;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(Vector3.Lerp(corners[0], corners[2], ratio));
        UIScrollView view = panel.GetComponent<UIScrollView>();
        if (view != null)
        {
            view.MoveRelative(-offset);
        }
        else
        {
            pt.localPosition -= offset;
            panel.clipOffset += new Vector2(offset.x, offset.y);
        }
        _moved = true;
    }

    private void Update()
    {
        if (!_moved)
        {
            return;
        }
        _moved = false;
        if (onFinished != null) onFinished();
        if (onMoveFinished != null) onMoveFinished();
    }
}
