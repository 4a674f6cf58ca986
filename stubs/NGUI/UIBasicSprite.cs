// Stand-in for NGUI 3.x (the UI kit, which can't be had here): base of sprites and textures, with fill state.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Filled = 3 }
    public enum FillDirection { Radial360 = 4 }

    private float _fillAmount = 1f;

    public Type type;
    public FillDirection fillDirection = FillDirection.Radial360;

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }
}
