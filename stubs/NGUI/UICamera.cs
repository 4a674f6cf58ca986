// Stand-in for NGUI 3.x (the UI kit, which can't be had here) with the project's patch: touches are locked while disableTouch is set.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static bool disableTouch;

    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;

    public static void ResetDisableTouch()
    {
        disableTouch = false;
    }

    // Sends an event (OnClick, OnPress, ...) to every component of the object, as a touch on it does.
    // Nothing arrives while touches are locked, on an inactive object, or where the collider or the button is disabled.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (disableTouch || go == null || !go.activeInHierarchy)
        {
            return;
        }
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled)
        {
            return;
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            return;
        }
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
