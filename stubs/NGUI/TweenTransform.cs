// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a tween of the position from one transform's to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from != null && to != null)
        {
            transform.position = from.position * (1f - factor) + to.position * factor;
        }
    }
}
