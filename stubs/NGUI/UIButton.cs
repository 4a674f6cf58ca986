// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a button's enabled state, colours and sprites.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    private GameObject _tweenTarget;
    private bool _inited;
    private bool _isEnabled = true;
    private Color _defaultColor = Color.white;
    private string _normalSprite;

    // The object whose widget shows the state; the button's own object unless set.
    public GameObject tweenTarget
    {
        get { return _tweenTarget != null ? _tweenTarget : gameObject; }
        set { _tweenTarget = value; }
    }

    // A disabled button gets no touch (its collider is off in NGUI): UICamera.Notify skips it.
    public bool isEnabled
    {
        get { return enabled && _isEnabled; }
        set
        {
            _Init();
            _isEnabled = value;
            _Apply();
        }
    }

    public Color defaultColor
    {
        get { _Init(); return _defaultColor; }
        set
        {
            _Init();
            _defaultColor = value;
            _Apply();
        }
    }

    public string normalSprite
    {
        get { _Init(); return _normalSprite; }
        set
        {
            _Init();
            _normalSprite = value;
            _Apply();
        }
    }

    // The state starts from what the target widget shows.
    private void _Init()
    {
        if (_inited)
        {
            return;
        }
        _inited = true;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
        {
            _defaultColor = widget.color;
        }
        UISprite sprite = widget as UISprite;
        if (sprite != null)
        {
            _normalSprite = sprite.spriteName;
        }
    }

    private void _Apply()
    {
        GameObject target = tweenTarget;
        UIWidget widget = target.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = isEnabled ? _defaultColor : disabledColor;
        }
        UISprite sprite = widget as UISprite;
        string spriteName = isEnabled ? _normalSprite : disabledSprite;
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }
}
