using UnityEngine;

// A Phalanx laid out from a given start and spacing.
public class PhalanxBox : Phalanx
{
    public Vector2 m_Spacing { get { return spacing; } set { spacing = value; } }

    public void ResetPosition(Vector2 begin, Vector2 step)
    {
        spacing = step;
        _Arrange(begin, step);
    }
}
