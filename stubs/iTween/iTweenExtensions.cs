// Stand-in for iTween and its extension helpers (a tween plug-in, which can't be had here): scale tweens run over frame time.
using UnityEngine;

public enum EaseType { }

public static class iTweenExtensions
{
    // From scale up (or down) to the object's present scale.
    public static void ScaleFrom(GameObject go, Vector3 scale, float time, float delay, EaseType easeType)
    {
        Vector3 to = go.transform.localScale;
        go.transform.localScale = scale;
        _Start(go, scale, to, time, delay);
    }

    public static void ScaleTo(GameObject go, Vector2 scale, float time, float delay)
    {
        _Start(go, go.transform.localScale, new Vector3(scale.x, scale.y, go.transform.localScale.z), time, delay);
    }

    private static void _Start(GameObject go, Vector3 from, Vector3 to, float time, float delay)
    {
        ScaleTween tween = go.GetComponent<ScaleTween>() ?? go.AddComponent<ScaleTween>();
        tween.from = from;
        tween.to = to;
        tween.time = time;
        tween.wait = delay;
        tween.elapsed = 0f;
        tween.enabled = true;
    }
}

public class ScaleTween : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float time;
    public float wait;
    public float elapsed;

    void Update()
    {
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}
