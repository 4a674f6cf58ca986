// Stand-in for NGUI 3.x (the UI kit, which can't be had here) with the project's additions (onMoveFinished, CenterOnCustom):
// centres the scroll view on a child, then reports it on the next frame as NGUI's spring does when it arrives.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;
    public OnFinished onMoveFinished;

    private GameObject _centered;
    private bool _moved;

    public GameObject centeredObject
    {
        get { return _centered; }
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
