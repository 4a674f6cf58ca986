// Stand-in for iTween (a tween plug-in, which can't be had here): moves and scales run over frame time.
using UnityEngine;

/// <summary>
/// Tweens position or scale through a self-removing component using linear interpolation, unlike
/// iTween, whose default easing is not linear.
/// </summary>
public class iTween : MonoBehaviour
{
    private bool _move;
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;

    // To a world position.
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        _Begin(target, true, target.transform.position, position, time);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        _Begin(target, false, target.transform.localScale, scale, time);
    }

    private static void _Begin(GameObject target, bool move, Vector3 from, Vector3 to, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._move = move;
        tween._from = from;
        tween._to = to;
        tween._time = time;
        tween._Apply(time <= 0f ? 1f : 0f);
        if (time <= 0f)
        {
            Destroy(tween);
        }
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(_elapsed / _time);
        _Apply(t);
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    private void _Apply(float t)
    {
        Vector3 value = Vector3.Lerp(_from, _to, t);
        if (_move) transform.position = value;
        else transform.localScale = value;
    }
}
