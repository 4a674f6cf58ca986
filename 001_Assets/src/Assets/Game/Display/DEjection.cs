// A drawn bouncing projectile: its current target, and the next one when the logic says.
public class DEjection : DMoveEffect
{
    public Hero target;
    public float speed;

    public void Do(Hero target, float speed)
    {
        this.target = target;
        this.speed = speed;
    }

    public void Motion(Hero target)
    {
        this.target = target;
    }
}
