using UnityEngine;

// A hero's animation changes hue, saturation and value.
public class FAnimationHSV : FDataItem
{
    public Hero hero;
    public Vector3 hsv;

    public FAnimationHSV(Hero hero, Vector3 hsv) : base(Type.FAnimationHSV)
    {
        this.hero = hero;
        this.hsv = hsv;
    }
}
