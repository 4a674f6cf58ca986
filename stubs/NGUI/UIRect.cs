// Stand-in for NGUI 3.x (the UI kit, which can't be had here): base of widgets and panels, with anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    // Anchors keep their values; layout is not computed, as nothing is drawn.
    public void Update()
    {
    }
}
