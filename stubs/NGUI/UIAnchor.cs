// Stand-in for NGUI 3.x (the UI kit, which can't be had here): keeps the screen side an object is anchored to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
}
