/// <summary>
/// Base for hero effects that remap the hero's state through Change. They can also end when the
/// actor dies or when the current order finishes.
/// </summary>
public abstract class StateEffect : HeroEffect
{
	public bool destroyOnActorDie;
	public Hero actor;
	public abstract HeroState Change(HeroState state);
    protected override void _Start()
    {
		base._Start();
		// Copied once at start, so changing destroyOnOrderOver later has no effect on this
		// instance.
		_isDestroyWhenOrderOver = destroyOnOrderOver;
        if (destroyOnActorDie)
        {
            actor.die += OnActorDie;
        }
    }

    void OnActorDie()
    {
        Destroy(this);
    }

    protected override void _Destroy()
    {
        if (destroyOnActorDie)
        {
            actor.die -= OnActorDie;
        }
        base._Destroy();
    }
	public bool destroyOnOrderOver = true;
}
