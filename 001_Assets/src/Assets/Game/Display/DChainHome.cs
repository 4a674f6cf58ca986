using System.Collections.Generic;

// A drawn chain that comes back to its caster.
public class DChainHome : DMoveEffect
{
    public List<Hero> targets;
    public float interval;

    public void Do(List<Hero> targets, float interval)
    {
        this.targets = targets;
        this.interval = interval;
    }
}
