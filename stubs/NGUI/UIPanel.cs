// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a panel keeps its depth, alpha and clip region.
using UnityEngine;

public class UIPanel : UIRect
{
    private float _alpha = 1f;

    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;

    public override float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }

    // Clip region centre and size in the panel's own space, with the scroll offset.
    internal Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector4 c = finalClipRegion;
            float x0 = c.x - c.z * 0.5f, y0 = c.y - c.w * 0.5f, x1 = c.x + c.z * 0.5f, y1 = c.y + c.w * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f))
            };
        }
    }
}
