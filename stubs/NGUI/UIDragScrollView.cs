// Stand-in for NGUI 3.x (the UI kit, which can't be had here): passes the touches on its object to a scroll view, so that a drag over it moves the view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnPress(bool pressed)
    {
        if (scrollView != null) scrollView.Press(pressed);
    }

    private void OnDrag(Vector2 delta)
    {
        if (scrollView != null) scrollView.Drag(delta);
    }
}
