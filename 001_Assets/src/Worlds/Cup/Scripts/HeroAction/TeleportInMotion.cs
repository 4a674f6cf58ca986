/*
 * Plays a super action in several stages. First come two stages that each pause the others and
 * restart the animation. Then, unless forceQuit is set, the hero moves to the target or ahead of
 * itself, strikes after _fxDelay, waits out a recovery time, and can move back. Attack is a
 * coroutine that waits on WaitForSuperAction between stages; during each move wait the hero
 * carries an Unreachable effect with its animation off. The properties convert layout durations
 * and distances from hundredths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeleportInMotion : HeroAction
{
    private Layout_TeleportInMotion _layout { get { return layout as Layout_TeleportInMotion; } }

    //条纹菌类超级算法
    private float _fxDelay { get {return _layout.fxDelay * 0.01f; } }
    public GameObject fx { get {return _layout.fx; } }
    //瞬移时间
    private float _approachDelay { get { return _layout.approachDelay * 0.01f; } }
    //瞬移时间
    private float _approachTime { get { return _layout.approachTime * 0.01f; } }
    //靠近距离
    private float _approachDistance { get { return _layout.approachDistance * 0.01f; } }
    public GameObject approachFX { get { return _layout.approachFX; } }
    public GameObject retrieveFX { get { return _layout.retrieveFX; } }
    //后摇时间
    private float _waitDelay { get { return _layout.waitDelay * 0.01f; } }

    /// <summary>
    /// Unlike Teleport, the fx always spawns at the hero's position, whichever side the hero
    /// approached; the effect is then applied to the target.
    /// </summary>
    private void _OnFX(Hero target)
    {
        if (fx != null)
        {
            _BuildDMoveEffect(fx, mHero.position);
        }
        ApplyEffect(target);
    }
    protected override IEnumerator Attack(List<Hero> targets)
    {
        if (targets.Count > 1)
            Debug.LogError("错误：TeleportInMotion不支持多重施法");

        //超级算法A后摇时间
        _SuperActionPause(targets);
        mHero.SetAnimation(mHeroAnimation);
        yield return StartCoroutine(WaitForSuperAction(_approachDelay, true));
        //超级算法B后摇时间
        _SuperActionPause(targets);
        mHero.SetAnimation(mHeroAnimation);
        yield return StartCoroutine(WaitForSuperAction(_approachDelay, true));
        //超级算法逻辑位移
        if (!forceQuit)
        {
            if (approachFX != null)
            {
                mHero.AddHeroFX(approachFX, EffectPos.Center);
            }
            Unreachable invincible = mHero.AddEffect<Unreachable>();
            mHero.SetAnimationActive(false);
            Vector3 homePosition = mHero.matchObject.position;
            Vector3 v = homePosition;
            bool isFaceChanged = false;
            // Approaching self moves the hero _approachDistance along its own facing from home.
            // Approaching the target places the hero that distance behind the target's facing; for
            // example, a target at x=2 facing left with a distance of 1 gives x=3.
            if (!_layout.isApproachHero)
            {
                //靠近自己
                if (mHero.isFacingRight)
                {
                    v.x += _approachDistance;
                }
                else
                {
                    v.x -= _approachDistance;
                }
            }
            else
            {
                //靠近敌人
                if (targets[0].isFacingRight)
                {
                    v.x = targets[0].position.x - _approachDistance;
                }
                else
                {
                    v.x = _approachDistance + targets[0].position.x;
                }
                if (targets[0].isFacingRight && !mHero.isFacingRight
                    || !targets[0].isFacingRight && mHero.isFacingRight)
                {
                    isFaceChanged = true;
                    mHero.TurnFace(true);
                }
            }
            // The move happens before the wait, so the hero stays at the new spot, unreachable and
            // with its animation off, for _approachTime.
            mHero.matchObject.position = v;
            //超级算法C瞬移前摇
            yield return StartCoroutine(WaitForSuperAction(_approachTime, false));
            MatchBehavior.Destroy(invincible);
            mHero.SetAnimationActive(true);
            //超级算法C

            //超级算法C起效时间
            StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0]));
            //超级算法C结束（菌类超级算法结束）时间
            yield return StartCoroutine(WaitForSuperAction(_waitDelay, false));
            //超级算法D瞬移
            if (_layout.isReturn)
            {
                invincible = mHero.AddEffect<Unreachable>();
                mHero.SetAnimationActive(false);
                //回移瞬移前摇（播放动画）
                yield return StartCoroutine(WaitForSuperAction(_approachTime, false));
                //移回原位
                mHero.matchObject.position = homePosition;
                if (isFaceChanged)
                {
                    mHero.TurnFace(true);
                }
                //回移动画
                if (retrieveFX != null)
                {
                    mHero.AddHeroFX(retrieveFX, EffectPos.Center);
                }
                mHero.SetAnimationTimeScale(mHero.attackTimeScale);
                mHero.SetAnimationActive(true);
                MatchBehavior.Destroy(invincible);
            }
        }
    }
}
