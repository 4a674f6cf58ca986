/*
 * A record of one hero and the color its animation is tinted with.
 */
using UnityEngine;

// A hero's animation is tinted.
public class FAnimationColor : FDataItem
{
    public Hero hero;
    public Color color;

    public FAnimationColor(Hero hero, Color color) : base(Type.FAnimationColor)
    {
        this.hero = hero;
        this.color = color;
    }
}
