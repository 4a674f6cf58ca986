/*
 * A charged projectile attack. Attack pauses the targets, plays a prepare animation, and waits in
 * 0.1 s steps until Excute is called, the charge limit passes, the hero dies or every target dies.
 * _Shoot then ends the hand fx, and _OnFX fires one projectile per target, scaled by how long the
 * charge lasted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Qigong : HeroAction
{
    Layout_Qigong _layout { get { return layout as Layout_Qigong; } }
    public HeroAnimation mPrepareAniamtion { get { return _layout.mPrepareAniamtion; } }
    /// <summary>
    /// Layout times and speeds are stored in hundredths, so applyInterval 30 gives 0.3.
    /// </summary>
    protected float _applyInterval { get { return _layout.applyInterval * 0.01f; } }
    float _fxDelay { get { return _layout.fxDelay * 0.01f; } }
    float _flySpeed { get { return _layout.flySpeed * 0.01f; } }
    public int maxJuqiTime { get { return _layout.maxJuqiTime; } }
    public GameObject projectile { get { return _layout.projectile; } }
    float _distance { get { return _layout.distance * 0.01f; } }
    float _passedTime;
    float _hitDelay { get { return _layout.hitDelay * 0.01f; } }
    bool _canExcute = false;
    public bool canExcute { get { return _canExcute; } }
    int _attackFXID = -1;

    protected override System.Collections.IEnumerator Attack(System.Collections.Generic.List<Hero> targets)
    {
        _canExcute = false;
        _passedTime = 0;
        _SuperActionPause(targets);
        mHero.SetAnimation(mPrepareAniamtion, false);

        while (!_canExcute
            && mHero.state != HeroState.Die
            && targets.Exists(h => h.state != HeroState.Die))
        {
            yield return StartCoroutine(WaitForSuperAction(0.1f, false));
            _passedTime += 0.1f;
            // maxJuqiTime is in hundredths of a second, so 250 ends the charge after about 2.5 s
            // of ticks.
            if (_passedTime * 100 > maxJuqiTime)
            {
                _canExcute = true;
            }
        }
        if (mHero.state != HeroState.Die && _canExcute)
        {
            // _Shoot is scheduled after _fxDelay while the animation plays; if the action was
            // force-quit by the time the animation ends, _Shoot is also called directly.
            StartCoroutine(WaitForSuperAction(_fxDelay, _Shoot, targets));
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
            if(forceQuit)
            {
                _Shoot(targets);
            }
        }
        else
        {
            // Reached when the hero or all targets died; the shot still fires if both
            // isMyHeroAlive and isOppHeroAlive are true.
            if(mHero.isMyHeroAlive
            && mHero.isOppHeroAlive)
            {
                _Shoot(targets);
            }
        }
    }
	
	protected override IEnumerator _PlayAttackFX (List<Hero> targets)
	{
		yield return StartCoroutine(WaitForSuperAction(_attackFXDelay));
        if(!forceQuit)
            _attackFXID = mHero.AddHeroFX(attackFX, EffectPos.Hand);
	}

    void _Shoot(List<Hero> targets)
    {
        // The fx id from _PlayAttackFX is ended once and reset to -1 so that a second _Shoot does
        // not repeat it.
        if(_attackFXID > 0)
        {
            if(!MatchManager.instance.isQuickly)
                MatchManager.instance.PushFrameData(new FFXDie(_attackFXID));
            _attackFXID = -1;
        }
        StartCoroutine(_OnFX(targets));
    }

    IEnumerator _OnFX(List<Hero> targets)
    {
        foreach (Hero tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);
            if(target == null)
            {
                // A null confirmation stops all remaining targets, not just this one.
                break;
            }
            if (target.state != HeroState.Die)
            {
                MatchObject mo = _BuildMFX(projectile);
                MatchManager.instance.AddMatchObject(mo);
                mo.position = mHero.matchObject.position;
                Liner liner = mo.AddComponent<Liner>();
                liner.Init(this);
                // With a positive distance, the projectile flies to a point that far ahead in the
                // facing direction; otherwise it homes on the target.
                if (_distance > 0)
                {
                    int flag = 1;
                    if (!mHero.isFacingRight)
                    {
                        flag = -1;
                    }
                    Vector3 targetPos = mHero.position;
                    targetPos.x += flag * _distance;
                    // Charge percentage is the elapsed hundredths clamped to [100, maxJuqiTime],
                    // times 100, divided by maxJuqiTime: 2 s with maxJuqiTime 400 gives 50, and
                    // anything under 1 s gives 25.
                    liner.MoveTo(target, targetPos, _flySpeed, (int)(Mathf.Clamp(_passedTime * 100,100,maxJuqiTime) * 100 / maxJuqiTime));
                }
                else
                {
                    liner.MoveTo(target, true, _flySpeed, (int)(Mathf.Clamp(_passedTime * 100,100,maxJuqiTime) * 100 / maxJuqiTime));
                }
				
                yield return StartCoroutine(WaitForSuperAction(_applyInterval));
				if(forceQuit)
				{
					break;
				}
            }
        }
    }

    public void Excute()
    {
        _canExcute = true;
    }
}
