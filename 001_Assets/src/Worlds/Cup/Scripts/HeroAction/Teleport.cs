/*
 * Plays a super action that moves the hero next to its target or ahead of itself, strikes, and can
 * move it back. Attack is a coroutine. For the approach wait the hero gets an Unreachable
 * component and its animation is turned off; the hero is then moved on x and its animation turned
 * back on. Next, _SuperActionPause runs, the effect fires after _fxDelay, and the attack animation
 * plays. If isReturn is set, the hero goes through the same Unreachable, animation-off wait and is
 * restored to its start position and facing. Layout values are in hundredths and the properties
 * divide them by 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleport : HeroAction
{
    private Layout_Teleport _layout { get { return layout as Layout_Teleport; } }

    //攻击前摇
    private float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
    public GameObject fx { get { return _layout.fx; } }
    //瞬移时间
    private float _approachTime { get { return _layout.approachTime * 0.01f; } }
    //靠近距离
    private float _approachDistance { get { return _layout.approachDistance * 0.01f; } }
    public GameObject approachFX { get { return _layout.approachFX; } }
    public GameObject retrieveFX { get { return _layout.retrieveFX; } }
    //是否要回到原来位置
    public bool isReturn { get { return _layout.isReturn; } }
    //靠近目标还是自己
    public bool isApproachHero { get { return _layout.isApproachHero; } }
    private float _approachOffset { get { return _layout.approachOffset * 0.01f; } }

    /// <summary>
    /// Called after _fxDelay by a WaitForSuperAction coroutine. It spawns fx at the target or at
    /// the hero, depending on isApproachHero, then applies the action's effect to that target.
    /// </summary>
    private void _OnFX(Hero target)
    {
        //instantiate fx
        if (fx != null)
        {
            if (isApproachHero)
            {
                _BuildDMoveEffect(fx, target.position);
            }
            else
            {
                _BuildDMoveEffect(fx, mHero.position);
            }
        }
        ApplyEffect(target);
    }
    
    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Only targets[0] is approached and hit; extra targets are logged as an error.
        if (targets.Count > 1)
            Debug.LogError("错误：Teleport不支持多重施法");
        if (approachFX != null)
        {
            mHero.AddHeroFX(approachFX, EffectPos.Center);
        }
        //超级算法前摇时间
        Unreachable invincible = mHero.matchObject.AddComponent<Unreachable>();
        mHero.SetAnimationActive(false);
        yield return StartCoroutine(WaitForSuperAction(_approachTime, true));
        MatchBehavior.Destroy(invincible);
        //超级算法逻辑位移的时间
        Vector3 homePosition = mHero.matchObject.position;
        Vector3 v = homePosition;
        //超级算法移动
        bool isFaceChanged = false;
        // Example: a target at x=5 facing right with approachDistance 150 (1.5 units) puts the
        // hero at x=3.5, behind the target's facing; if the target faces left the hero lands at
        // 6.5. y and z keep the hero's home values.
        if (isApproachHero)
        {
            //靠近敌人
            if (targets[0].isFacingRight)
            {
                v.x = targets[0].position.x - _approachDistance;
            }
            else
            {
                v.x = targets[0].position.x + _approachDistance;
            }
            // The hero turns whenever its facing differs from the target's, and isFaceChanged
            // records this so the return step can turn it back.
            if (targets[0].isFacingRight && !mHero.isFacingRight
                || !targets[0].isFacingRight && mHero.isFacingRight)
            {
                isFaceChanged = true;
                mHero.TurnFace(true);
            }
        }
        else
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
        mHero.matchObject.position = v;

        //超级算法播完后，技能释放完的时间
        mHero.SetAnimationActive(true);
        _SuperActionPause(targets);
        // This coroutine is not awaited, so the effect timer runs alongside the animation wait
        // below.
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0]));
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation), true));
        //超级算法瞬移
        if (isReturn)
        {
            invincible = mHero.matchObject.AddComponent<Unreachable>();
            mHero.SetAnimationActive(false);
            //回移动画
            if (retrieveFX != null)
            {
                mHero.AddHeroFX(retrieveFX, EffectPos.Center);
            }
            yield return StartCoroutine(WaitForSuperAction(_approachTime, true));
            //移回原位
            mHero.matchObject.position = homePosition;
            if (isFaceChanged)
            {
                mHero.TurnFace(true);
            }
            mHero.SetAnimationActive(true);
            MatchBehavior.Destroy(invincible);
        }
    }
}
