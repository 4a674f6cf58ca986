// Stand-in for NGUI 3.x (the UI kit, which can't be had here): keeps the screen side an object is anchored to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { Left = 1, Right = 5, Center = 8 }

    public Side side = Side.Center;
}
