namespace Basic.Net.Protocol
{
    // Marker base of the [Cmd] classes.
    public abstract class Command
    {
    }
}
