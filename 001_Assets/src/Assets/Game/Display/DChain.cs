using System.Collections.Generic;

// A drawn chain between the heroes it jumps to.
public class DChain : DMoveEffect
{
    public List<Hero> targets;
    public float interval;
    public bool back;

    public void Do(List<Hero> targets, float interval, bool back)
    {
        this.targets = targets;
        this.interval = interval;
        this.back = back;
    }
}
