using System;
using UnityEngine;

// Touches on the scene's 3D objects: a watched object reports a press on it, the release, and a click on it.
public class TouchWatcher : MonoBehaviour
{
    public static event Action<GameObject> onClickTargetHandler;
    public static event Action<GameObject> onMouseDownTargetHandler;
    public static event Action onMouseUp;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (onMouseDownTargetHandler != null) onMouseDownTargetHandler(gameObject);
        }
        else if (onMouseUp != null)
        {
            onMouseUp();
        }
    }

    void OnClick()
    {
        if (onClickTargetHandler != null) onClickTargetHandler(gameObject);
    }
}
