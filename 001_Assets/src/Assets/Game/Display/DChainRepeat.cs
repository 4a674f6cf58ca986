using System.Collections.Generic;

// A drawn chain repeated over its targets.
public class DChainRepeat : DMoveEffect
{
    public List<Hero> targets;
    public float interval;
    public int times;

    public void Do(List<Hero> targets, float interval, int times)
    {
        this.targets = targets;
        this.interval = interval;
        this.times = times;
    }
}
