/*
 * A dash attack on the first target. After _fxDelay the hero becomes untargetable and accelerates
 * along x toward the target. Both are then placed _separationDistance from the meeting point, the
 * target receives the action's effect, and the hero gains a temporary attack-speed buff.
 */
using System.Collections;
using UnityEngine;

public class Rush : HeroAction
{
    Layout_Rush _layout { get { return layout as Layout_Rush; } }
    
	float _fxDelay	            { get { return _layout.fxDelay * 0.01f; } }
    float _speed                { get { return _layout.speed * 0.01f; } }
	float _separationDistance	{ get { return _layout.separationDistance * 0.01f; } }
	float _accelerateLifeTime	{ get { return _layout.accelerateLifeTime * 0.01f; } }
	public int accelerateVaule	{ get { return _layout.accelerateVaule; } }
    protected override System.Collections.IEnumerator Attack(System.Collections.Generic.List<Hero> targets)
    {
        // Only targets[0] is used, so targets must not be empty.
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0]));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }

    void _OnFX(Hero target)
    {
        StartCoroutine(RushToEnemy(target));
    }
    IEnumerator RushToEnemy(Hero target)
    {
        Hero tTarget = ConfirmTarget(target);
        if(tTarget != null)
        {
            // Unreachable refuses every attacker for as long as the dash lasts.
            Unreachable invincible = mHero.AddEffect<Unreachable>();
            Vector3 v = mHero.matchObject.position;
            float time = 0;
            // Stops once the hero is within 1 unit of the target on x; y and z keep the hero's
            // starting values.
            while (Mathf.Abs(v.x - tTarget.matchObject.position.x) > 1)
            {
                time += MatchManager.instance.deltaTime;
                // time keeps growing, so the step gets larger each frame: with _speed 5 and frames
                // of 0.02 s, the steps are 0.1, 0.2 and 0.3 units.
                v.x = Mathf.MoveTowards(v.x, tTarget.matchObject.position.x, _speed * time);
                mHero.matchObject.position = v;
                yield return null;
            }
            Vector3 temp = v;
            Vector3 myFinalPos;
            Vector3 enemyFinalPos;
            if (mHero.isFacingRight)
            {
                // The hero ends up behind the meeting point and the target ahead of it, relative
                // to the hero's facing.
                myFinalPos = v - _separationDistance * Vector3.right;
                enemyFinalPos = v + _separationDistance * Vector3.right;
            }
            else
            {
                myFinalPos = v + _separationDistance * Vector3.right;
                enemyFinalPos = v - _separationDistance * Vector3.right;
            }
            mHero.matchObject.position = myFinalPos;
            tTarget.matchObject.position = enemyFinalPos;

            Destroy(invincible);
            // The attack-speed buff has value accelerateVaule and lasts _accelerateLifeTime
            // seconds; it is set to end if the hero dies.
            HeroPropertyEffect attackSpdEffect = mHero.AddEffect<HeroPropertyEffect>();
            attackSpdEffect.lifeTime = _accelerateLifeTime;
            attackSpdEffect.property = HeroProperty.AttackSpeed;
            attackSpdEffect.value = accelerateVaule;
            attackSpdEffect.isDestroyWhenHeroDie = true;
            attackSpdEffect.isOneTurn = true;
            ApplyEffect(tTarget);
        }
    }
}
