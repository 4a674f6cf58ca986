// Trace output of the battle, on the game's log.
public static class Debuger
{
    public static void Log(object message)
    {
        global::Log.Debug(message);
    }

    public static void LogWarning(object message)
    {
        global::Log.Warning(message);
    }
}
