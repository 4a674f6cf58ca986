// A drawn effect shown after a delay.
public class DDelayShower : DMoveEffect
{
    public bool shown;

    public void Do()
    {
        shown = true;
    }
}
