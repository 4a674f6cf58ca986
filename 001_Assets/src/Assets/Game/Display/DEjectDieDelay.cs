// A drawn bouncing projectile that stays a while after its last hit.
public class DEjectDieDelay : DMoveEffect
{
}
