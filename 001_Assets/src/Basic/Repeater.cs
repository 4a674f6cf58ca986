using UnityEngine;

// Base of reused pooled widgets: _Init when the object is activated (taken from the Pool),
// _Dispose when it is deactivated (recycled).
public class Repeater : MonoBehaviour
{
    protected void OnEnable()
    {
        _Init();
    }

    protected void OnDisable()
    {
        _Dispose();
    }

    protected virtual void _Init() { }
    protected virtual void _Dispose() { }
}
