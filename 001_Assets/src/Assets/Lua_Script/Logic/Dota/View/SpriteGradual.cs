using UnityEngine;

/// <summary>
/// Pulses the sprite's alpha in a one-second cycle: up from 0.3 to about 0.8 by 0.5 s, then back
/// down to 0.3 at 1 s, then the cycle restarts.
/// </summary>
public class SpriteGradual : MonoBehaviour 
{
    private Layout_SpriteGradual _mLayout;
    // buffer
    private const float UPDATESPACING = 0.5f;
    private const float MAXUPDATETIME = 1f;
    private float m_fUpdateTime = 0f;
    // methods
    private Layout_SpriteGradual _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SpriteGradual>();
            }
            return _mLayout;
        }
    }
    public UISprite m_Sp { get { return _layout.m_Sp; } }
    /// <summary>
    /// Restarts the cycle at its lowest alpha. Unity also calls a method named Reset when the
    /// component is added in the editor.
    /// </summary>
    public void Reset()
    {
        m_fUpdateTime = 0;
    }
    void Update()
    {
        m_fUpdateTime += Time.deltaTime;
        if(m_fUpdateTime < UPDATESPACING)
        {
            m_Sp.alpha = 0.3f + m_fUpdateTime /1f ;
        }
        else if(m_fUpdateTime < MAXUPDATETIME)
        {
            // E.g. at 0.75 s alpha is 0.3 + 0.25 = 0.55.
            m_Sp.alpha = Mathf.Max(0.3f, 0.3f + (1 - m_fUpdateTime) / 1f);
        }
        else
        {
            m_fUpdateTime = 0;
        }
    }
}
