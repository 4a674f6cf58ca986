/*
 * MonoBehaviour holding a Speed value, a text label, a UIPanel named drog and a background sprite.
 */
using UnityEngine;
using Logic;

public class Layout_HornPanel : MonoBehaviour {

    public float Speed;
    public UILabel Labtxt;
    public UIPanel drog;
    public UISprite bg;

}
