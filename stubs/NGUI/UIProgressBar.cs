// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a bar keeping its value; a filled foreground sprite follows it.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;

    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp01(value);
            UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
            if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
            {
                sprite.fillAmount = _value;
            }
        }
    }

    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null)
            {
                foregroundWidget.alpha = value;
            }
        }
    }
}
