using UnityEngine;

// A drawn ballistic projectile: from, to, its height and flight time.
public class DBallisticProjectile : DMoveEffect
{
    public Vector3 from;
    public Vector3 to;
    public float height;
    public float time;

    public void Shoot(Vector3 from, Vector3 to, float height, float time)
    {
        this.from = from;
        this.to = to;
        this.height = height;
        this.time = time;
    }
}
