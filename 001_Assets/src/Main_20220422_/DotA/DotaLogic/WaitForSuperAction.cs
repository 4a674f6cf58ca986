using System;
using System.Collections;

// Waits match time on an owner's coroutines; the clock stands still while a super or a QTE pauses the field.
public class WaitForSuperAction
{
    public static MatchBehavior.Routine Do(MatchBehavior owner, float seconds)
    {
        return owner.StartCoroutine(_Wait(seconds, null));
    }

    public static MatchBehavior.Routine Do(MatchBehavior owner, float seconds, Action callback)
    {
        return owner.StartCoroutine(_Wait(seconds, callback));
    }

    private static IEnumerator _Wait(float seconds, Action callback)
    {
        float time = 0f;
        do
        {
            yield return null;
            Match match = MatchManager.instance.match;
            if (!HeroAction.isAnyPausing && (match == null || !match.isQtePause))
            {
                time += MatchManager.instance.deltaTime;
            }
        }
        while (time < seconds);
        if (callback != null)
        {
            callback();
        }
    }
}
