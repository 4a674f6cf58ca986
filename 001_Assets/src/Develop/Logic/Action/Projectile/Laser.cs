using UnityEngine;

public class Laser : MoveEffect
{
    /// <summary>
    /// Adds no behaviour of its own; everything comes from MoveEffect.
    /// </summary>
    public Laser()
        : base()
    {}
}
