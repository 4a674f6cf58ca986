using UnityEngine;

// A drawn straight flyer: to a hero, or to a point.
public class DLiner : DMoveEffect
{
    public Hero target;
    public Vector3 point;
    public float speed;
    public bool through;

    public void MoveTo(Hero target, Vector3 point, float speed)
    {
        this.target = target;
        this.point = point;
        this.speed = speed;
    }

    /// <summary>
    /// Leaves point unchanged, and the other overload leaves through unchanged, so values from an
    /// earlier call remain.
    /// </summary>
    public void MoveTo(Hero target, float speed, bool through)
    {
        this.target = target;
        this.speed = speed;
        this.through = through;
    }
}
