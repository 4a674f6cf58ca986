// Stand-in for NGUI 3.x (the UI kit, which can't be had here): the direction of a tween.
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Forward = 1,
    }
}
