using UnityEngine;

// A Phalanx whose items can be laid out again from the top left.
public class PhalanxTeam : Phalanx
{
    public void ResetPosition()
    {
        _Arrange(Vector2.zero, spacing);
    }
}
