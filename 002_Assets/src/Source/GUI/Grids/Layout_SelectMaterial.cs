/*
 * MonoBehaviour holding icon and frame sprites and a TweenTransform for one material.
 */
using UnityEngine;

public class Layout_SelectMaterial : MonoBehaviour
{
    public UISprite imgIcon;
    public UISprite imgFrame;
    public TweenTransform tweenTs;
}
