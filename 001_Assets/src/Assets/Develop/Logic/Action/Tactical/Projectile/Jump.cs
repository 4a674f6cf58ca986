/*
 * Hero action that plays its animation and, after an FX delay, slides the hero sideways in the
 * direction it faces. It then applies the effect to the first target.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Jump : HeroAction
{
    public Jump() { }
    #region 布局属性

    private Layout_Jump _layout
    {
        get { return layout as Layout_Jump; }
    }

    private float _fxDelay
    {
        get { return _layout.fxDelay * 0.01f; }
    }

    private float _jumpDistance
    {
        get { return _layout.jumpDistance * 0.01f; }
    }

    private float _jumpDuration
    {
        get { return _layout.jumpDuration * 0.01f; }
    }

    #endregion

    // 进行攻击
    protected override IEnumerator Attack(List<Hero> targets)
    {
        // The jump timer runs alongside; Attack itself waits only for the animation.
        StartCoroutine(this.WaitForSuperAction(_fxDelay, _OnFX, targets, true));

        _SuperActionPause(targets);
        // 播放动作
        yield return StartCoroutine(this.WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    private void _OnFX(List<Hero> targets)
    {
        // Needs a non-empty target list.
        StartCoroutine(_Jump(targets[0]));
    }

    private IEnumerator _Jump(Hero target)
    {
        var time = 0f;
        var homePos = mHero.matchObject.position;
        var targetPos = homePos;
        // Layout values are in hundredths, so jumpDistance 150 moves 1.5 units. Lerp clamps, so
        // the last frame lands exactly on targetPos, and a duration of 0 applies the effect at
        // once.
        if (mHero.isFacingRight)
        {
            targetPos.x += _jumpDistance;
        }
        else
        {
            targetPos.x -= _jumpDistance;
        }

        while (time < _jumpDuration)
        {
            time += MatchManager.instance.deltaTime;
            mHero.matchObject.position = Vector3.Lerp(homePos, targetPos, time / _jumpDuration);
            yield return null;
        }

        ApplyEffect(target);
    }
}
