/*
 * Eases the object's local position toward the position it had at Start, using Vector3.SmoothDamp.
 * Each time the elapsed time exceeds the current smoothing time, it picks a new random smoothing
 * time from periodRange.
 */
using UnityEngine;
using System;

public class Floating : MonoBehaviour
{
    public float radius = 0.3f;
    public Vector2 periodRange = new Vector2(0.2f, 0.4f);

    private float period;
    private float time;
    private Vector3 anchorPos;
    private Vector3 targetPos;
    private Vector3 velocity = Vector3.zero;

    void Start()
    {
        Floating[] fs = GetComponents<Floating>();
        // A Floating that finds another Floating on the same object destroys itself before it
        // records an anchor.
        if (Array.Exists(fs, (it) => it != this))
        {
            Destroy(this);
            return;
        }
        anchorPos = transform.localPosition;
        Reset();
    }

    void Reset()
    {
        time = 0;
        period = UnityEngine.Random.Range(periodRange.x, periodRange.y);
        targetPos = anchorPos;
    }

    void Update()
    {
        time += Time.deltaTime;
        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, targetPos, ref velocity, period);
        if (time > period)
            Reset();
    }

    void OnDestroy()
    {
        targetPos = anchorPos;
    }
}
