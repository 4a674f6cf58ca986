/*
 * Base class for effects that move a projectile or a hero during an action. Init binds the
 * HeroAction and its hero, fetches the DotaProxy and the M_MoveEffect layout, and subscribes to
 * pause, order-over, quit and owner-death events. The sealed _Destroy calls the subclass's
 * _Dispose first, then removes those subscriptions and drops the references. Subclasses register
 * FX through _BuildDMoveEffect and route hits through the ApplyEffect overloads, which do nothing
 * once _heroAction is cleared.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 直线物体运动效果基类
/// </summary>
public class MoveEffect : MatchBehavior
{

	public MoveEffect()
        :base()
	{}

	protected HeroAction _heroAction;
	protected M_MoveEffect _aMoveEffect;
	protected Hero _hero;
    protected DotaProxy _proxy;

    /// <summary>
    /// 请求预表演ID
    /// </summary>
    protected int _fxID = -1;

    public int fxID
    {
        get
        {
            return _fxID;
        }
    }

    /// <summary>
    /// Subclasses that move a hero itself return true. Such effects survive order-over, quit and
    /// owner death, and get no FX id.
    /// </summary>
    protected virtual bool _isHeroObject
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 方法初始化
    /// </summary>
    /// <param name="heroAction"></param>
	public void Init(HeroAction heroAction)
	{
		_heroAction = heroAction;
		_hero = _heroAction.mHero;
        _Init();
	}

    /// <summary>
    /// _Destroy unsubscribes from _proxy and _hero with no null checks, so Init has to run before
    /// the object can be destroyed.
    /// </summary>
    private void _Init()
    {
        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        _aMoveEffect = gameObject.GetComponent<M_MoveEffect>();
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;

        _proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
        _proxy.onQuit += _dotaProxy_onQuit;
        _hero.die += _hero_die;
    }

    private void _dotaProxy_onCurrentOrderOver()
    {
        if (!_isHeroObject)
        {
            MatchBehavior.Destroy(matchObject);
        }
    }
    private void _dotaProxy_onQuit()
    {
        if (!_isHeroObject)
        {
            MatchBehavior.Destroy(matchObject);
        }
    }

    private void _hero_die()
    {
        if (!_isHeroObject)
        {
            MatchBehavior.Destroy(matchObject);
        }
    }

    /// <summary>
    /// The pause events are static, and the effect is re-enabled only once no pause at all remains.
    /// </summary>
    protected virtual void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (HeroAction.isAnyPausing)
        {
            return;
        }
        enabled = true;
    }

    /// <summary>
    /// Freezes this effect during a pause. The exceptions are when its own action is the one
    /// pausing, and when it belongs to a super action on the attacker's team.
    /// </summary>
    protected virtual void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(_heroAction != null && _heroAction.isPausing)
		{
			return;
		}
		// 是攻击者自己就继续
        if (_heroAction != null && _heroAction.isSuperAction && _heroAction.mHero.realTeamID == attacker.realTeamID)
		{
            return;
		}
        enabled = false;
	}
    #region 效果应用接口

    /// <summary>
    /// 判定是否是合法的攻击目标
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public bool IsLegalAttack(Hero target)
    {
        // Starts false, so every target is rejected after _Destroy has nulled _heroAction.
        bool isLegal = false;
        // 如果已经删除了自己，攻击失效
        if (_heroAction != null)
        {
            isLegal = _heroAction.IsLegalAttack(target);
        }
        return isLegal;
    }

    /// <summary>
    /// 应用效果
    /// </summary>
    /// <param name="target"></param>
    public void ApplyEffect(Hero target)
    {
        ApplyEffect(target, false);
    }

    /// <summary>
    /// 应用效果
    /// </summary>
    /// <param name="target"></param>
    public void ApplyEffect(Hero target, int magnify)
    {
        // 如果已经删除了自己，攻击失效
        if (_heroAction != null)
        {
            _heroAction.ApplyEffect(target, magnify);
        }
    }

	/// <summary>
	/// 应用效果
	/// </summary>
	/// <param name="target"></param>
	public void ApplyEffect(Hero target, bool isForce)
	{
		// 如果已经删除了自己，攻击失效
		if (_heroAction != null) {
			_heroAction.ApplyEffect (target, isForce);
		}
	}
    #endregion

    /// <summary>
    /// Takes a new FX id from MatchManager even when isQuickly is set; in that case only the
    /// FMFXBirth frame carrying args is skipped. Hero-moving effects keep _fxID at -1.
    /// </summary>
    protected void _BuildDMoveEffect(params object[] args)
    {
        if (!_isHeroObject)
        {
            _fxID = MatchManager.instance.fxID;
            if (!MatchManager.instance.isQuickly)
            {
                MatchManager.instance.PushFrameData(new FMFXBirth(_fxID, _heroAction, this.gameObject, this.matchObject.position, args));
            }
        }
    }

    #region 生命周期
    protected sealed override void _Destroy()
    {
        _Dispose();
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
        _proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
        _proxy.onQuit -= _dotaProxy_onQuit;
        _hero.die -= _hero_die;
        
        _heroAction = null;
		_hero = null;
        _proxy = null;
    }

    protected virtual void _Dispose()
    {
        
    }
    #endregion
}
