// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a scroll view moves its panel over its content, as a drag
// that UIDragScrollView passes on moves it.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public Vector2 customMovement;
    public bool restrictWithinPanel = true;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;

    private bool _pressed;
    private bool _dragStarted;

    public bool isDragging
    {
        get { return _pressed && _dragStarted; }
    }

    // A touch on the view (UIDragScrollView passes it on); released after a drag, the drag is finished.
    public void Press(bool pressed)
    {
        if (pressed)
        {
            _pressed = true;
            _dragStarted = false;
        }
        else if (_pressed)
        {
            _pressed = false;
            if (_dragStarted && onDragFinished != null) onDragFinished();
        }
    }

    // Moves the view by the touch's move along its movement (NGUI reads the move from the touch; here it is given).
    public void Drag(Vector2 delta)
    {
        if (!_pressed)
        {
            return;
        }
        _dragStarted = true;
        MoveRelative(movement == Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset -= new Vector2(relative.x, relative.y);
        }
    }

    // Puts the corner of the content named by contentPivot at the same corner of the clip region.
    public void ResetPosition()
    {
        UIPanel panel;
        Vector3 min, max;
        if (!_Bounds(out panel, out min, out max))
        {
            return;
        }
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        int pivot = (int)contentPivot;
        float ox = Mathf.Lerp(min.x + hx, max.x - hx, (pivot % 3) * 0.5f);
        float oy = Mathf.Lerp(min.y + hy, max.y - hy, 1f - (pivot / 3) * 0.5f);
        MoveRelative(new Vector3(clip.x - ox, clip.y - oy, 0f));
    }

    // Moves the content back inside the clip region; true when it had to move.
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        UIPanel panel;
        Vector3 min, max;
        if (!_Bounds(out panel, out min, out max))
        {
            return false;
        }
        Vector4 clip = panel.finalClipRegion;
        float dx = horizontal ? _Constrain(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f) : 0f;
        float dy = vertical ? _Constrain(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f) : 0f;
        if (Mathf.Abs(dx) < 0.001f && Mathf.Abs(dy) < 0.001f)
        {
            return false;
        }
        MoveRelative(new Vector3(dx, dy, 0f));
        return true;
    }

    private static float _Constrain(float lo, float hi, float areaLo, float areaHi)
    {
        float diff = (hi - lo) - (areaHi - areaLo);
        if (diff > 0f)
        {
            areaLo -= diff;
            areaHi += diff;
        }
        float offset = 0f;
        if (lo < areaLo) offset += areaLo - lo;
        if (hi > areaHi) offset -= hi - areaHi;
        return offset;
    }

    // Bounds of the active widgets under the view, in the panel's space (widgets are centred on their position).
    private bool _Bounds(out UIPanel panel, out Vector3 min, out Vector3 max)
    {
        panel = GetComponent<UIPanel>();
        min = max = Vector3.zero;
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (panel == null || widgets.Length == 0)
        {
            return false;
        }
        min = new Vector3(float.MaxValue, float.MaxValue, 0f);
        max = new Vector3(float.MinValue, float.MinValue, 0f);
        foreach (UIWidget w in widgets)
        {
            Vector3 p = transform.InverseTransformPoint(w.transform.position);
            Vector3 ext = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
            min = Vector3.Min(min, p - ext);
            max = Vector3.Max(max, p + ext);
        }
        return true;
    }
}
