// The game's log: Debug lines only while isDebug, errors and warnings always.
public static class Log
{
    public static bool isDebug = true;

    public static void Debug(object message)
    {
        if (isDebug)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void Warning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void Error(object message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
