using UnityEngine;

// A line of text that floats over the UI at a place for a while (prefab GUI_ShowControl, a UILabel).
// useCheck: the line shown before is taken away first.
public static class ShowControl
{
    private static GameObject _last;

    public static void Show(string text, float delay, bool useCheck, Vector3 position, float duration)
    {
        Show(text, delay, position, duration, useCheck, Color.white, 1f);
    }

    public static void Show(string text, Vector3 position, float duration, bool useCheck, Color color, bool isGrow, float textSize)
    {
        Show(text, 0f, position, duration, useCheck, color, isGrow ? textSize : 1f);
    }

    private static void Show(string text, float delay, Vector3 position, float duration, bool useCheck, Color color, float scale)
    {
        if (useCheck && _last != null && _last.activeSelf)
        {
            Pool.Recycle(_last);
        }
        GameObject go = Pool.Get("GUI_ShowControl", Scene.Instance.uiLayer2D);
        _last = go;
        UILabel label = Pool.GetComponent<UILabel>(go);
        label.text = text;
        label.color = color;
        go.transform.localPosition = position;
        go.transform.localScale = Vector3.one * scale;
        go.SetActive(delay <= 0f);
        if (delay > 0f)
        {
            Engine.Instance.DoAfter(delay, () => go.SetActive(true));
        }
        Engine.Instance.DoAfter(delay + duration, () => Pool.Recycle(go));
    }
}
