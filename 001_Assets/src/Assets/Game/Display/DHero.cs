/*
 * Holds the display state of one drawn hero. The setters store the animation name, loop flag,
 * active flag, colour, HSV, time scale and skeleton in public fields, and write position and scale
 * straight to the transform. Facing and size share localScale.x: the sign of x is the facing and
 * its magnitude is the size, so SetScale keeps the sign and TurnFace flips it. The anchor points
 * come from a Layout_HeroAnimation that is found, or added, on first use.
 */
using UnityEngine;

// A drawn hero: follows the frame records of its logic hero (animation, position, scale, face, colour).
public class DHero : MonoBehaviour
{
    public Hero hero;

    public string animationName;
    public bool isLoop;
    public bool animationActive = true;
    public Color color = Color.white;
    public Vector3 hsv;
    public float timeScale = 1;
    public SkeletonDataAsset skeleton;
    public bool buried;

    private Layout_HeroAnimation _mLayout;
    /// <summary>
    /// Looks up the layout once and adds one when the object has none, so later reads reuse the
    /// cached component.
    /// </summary>
    private Layout_HeroAnimation _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroAnimation>();
                if (_mLayout == null)
                {
                    _mLayout = gameObject.AddComponent<Layout_HeroAnimation>();
                }
            }
            return _mLayout;
        }
    }

    public Transform mAnimation { get { return transform; } }
    public Transform topAnchor { get { return _layout.top; } }
    public Transform centerAnchor { get { return _layout.center; } }
    public Vector3 top { get { return topAnchor.position; } }
    public Vector3 center { get { return centerAnchor.position; } }
    public Vector3 bottom { get { return transform.position; } }

    public void SetAnimation(string name, bool loop)
    {
        animationName = name;
        isLoop = loop;
    }

    public void SetAnimationActive(bool active)
    {
        animationActive = active;
    }

    public void SetAnimationColor(Color c)
    {
        color = c;
    }

    public void SetAnimationHSV(Vector3 value)
    {
        hsv = value;
    }

    public void SetAnimationTimeScale(float scale)
    {
        timeScale = scale;
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void SetScale(float scale)
    {
        Vector3 s = transform.localScale;
        // Keeps the facing: with x at -2 and a scale of 1.5 the result is (-1.5, 1.5, 1.5).
        // Mathf.Sign reads a zero x as positive.
        transform.localScale = new Vector3(Mathf.Sign(s.x) * scale, scale, scale);
    }

    public void TurnFace()
    {
        Vector3 s = transform.localScale;
        // Mirrors only x, so two calls restore the facing and the size is never touched.
        transform.localScale = new Vector3(-s.x, s.y, s.z);
    }

    public void Skeleton(SkeletonDataAsset asset)
    {
        skeleton = asset;
    }

    // 退场: hidden but still found by its hero, whose body a summon or a revive may still take
    public void Burial()
    {
        buried = true;
        gameObject.SetActive(false);
    }
}
