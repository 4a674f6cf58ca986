/*
 * A record that one hero moves to the given position.
 */
using UnityEngine;

// A hero moves.
public class FPosition : FDataItem
{
    public Hero hero;
    public Vector3 position;

    public FPosition(Hero hero, Vector3 position) : base(Type.FPosition)
    {
        this.hero = hero;
        this.position = position;
    }
}
