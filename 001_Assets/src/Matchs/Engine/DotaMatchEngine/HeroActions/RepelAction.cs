/*
 * A knock-back attack. After _fxDelay, _OnFX removes duplicate targets, and _ApplyFX pushes each
 * one in turn: it shows fx, moves the target by distance through a Repel component, and applies
 * the action's effect once the move time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RepelAction : HeroAction
{
    Layout_RepelAction _layout { get { return layout as Layout_RepelAction; } }
    protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
    float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
    public GameObject fx { get { return _layout.fx; } }
    public Vector3 distance { get { return _layout.distance; } }
    float _moveTime { get { return _layout.moveTime * 0.01f; } }
    float _waitTime { get { return _layout.waitTime * 0.01f; } }
    protected override System.Collections.IEnumerator Attack(System.Collections.Generic.List<Hero> targets)
    {
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }
    void _OnFX(List<Hero> targets)
    {
        List<Hero> temp = new List<Hero>();
        foreach(Hero target in targets)
        {
            if(!temp.Contains(target))
            {
                temp.Add(target);
            }
        }
        // Duplicates are dropped and an error is logged, so each hero is repelled only once.
        if(targets.Count != temp.Count)
        {
            Debug.LogError("错误：AssaultTarget不能对同一英雄多重施法");
        }
        StartCoroutine(_ApplyFX(temp));
    }
    IEnumerator _ApplyFX(List<Hero> targets)
    {
        foreach (Hero tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);
            if(target == null)
            {
                break;
            }
            target.AddHeroFX(fx, EffectPos.Hand);
            Vector3 moveDistance = distance;
            // Heroes on the player's side are pushed the opposite way, so distance (3,0,0) becomes
            // (-3,0,0).
            if (target.isMine)
            {
                moveDistance = -distance;
            }
            Repel effect = target.matchObject.AddComponent<Repel>();
            effect.Init(this);
            effect.Do(target.matchObject.position + moveDistance, _moveTime, _waitTime);
            // ApplyEffect waits until the push has finished, _moveTime after it starts.
            StartCoroutine(WaitForSuperAction(_moveTime, ApplyEffect, target, false));

            // Targets are handled _applyInterval apart; a null confirmation or forceQuit stops the
            // rest.
            yield return StartCoroutine(WaitForSuperAction(_applyInterval));
			if(forceQuit)
			{
				break;
			}
        }
    }
}
