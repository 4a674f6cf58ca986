/*
 * A pooled object whose single button returns it to the pool. The listener is attached in `Awake`
 * and removed in `OnDestroy`.
 */
using UnityEngine;

public class ReConnect : MonoBehaviour
{
    public UIButton ReCon;
    

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(ReCon).onClick += _OnClickReConnent;
    }

    private void _OnClickReConnent(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(ReCon).onClick -= _OnClickReConnent;
    }
}
