// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a tween between two transforms; the game only holds it.
public class TweenTransform : UITweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
    }
}
