/*
 * Drives a hero's automatic skill use each tick. After the guards in _OnUpdate, a full-energy
 * super action comes first. At turn start the unlocked pre-actions run one per tick; otherwise the
 * unlocked action orders cycle in sequence, each waiting on a CD. The lists are built from the
 * layout on spawn, keeping only actions whose lowestGrade the hero has reached. Attacks,
 * replacements and silence or senescence steer which index runs next, and the end of an order
 * resets the cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleAI : ActionAI
{	
	/// <summary>
	/// Below this magnitude attackTimeScale counts as zero, and the action timer does not advance.
	/// </summary>
	private const float EPSINON = 1e-9f;
	
	private Layout_SimpleAI _layout;
	public Layout_SimpleAI layout
	{
		get
		{
			if(_layout == null)
			{
				_layout = gameObject.GetComponent<Layout_SimpleAI>();
			}
			return _layout;
		}
	}
	
	protected List<HeroAction> _preAction;
	protected List<HeroAction> _unlockpreAction;
	protected int _preActionIndex;
	protected List<HeroAction> _actionOrders;
	protected List<HeroAction> _unlockActionOrders;
	private List<ActionAIExtension> _actionAIExtension;

	private HeroAction _nextAction;

	private HeroAction _superAction;
	private HeroAction superAction
	{
		get
		{
			if(_superAction == null)
			{
				_superAction = mHero.actions.Find(a=>a.isSuperAction);
			}
			return _superAction;
		}
	}


	private int _currentIndex;
	/// <summary>
	/// Starts high so the first regular action is not held back by a CD: 10 × 100 = 1000.
	/// </summary>
	private float _time = 10;
	
	/** 上一个行为的结果是否成功. */
	private bool _isActionExcutedSuccess;

	/// <summary>
	/// Set when a replacing action ran in place of the one at _oldIndex; the next pick resumes from
	/// _oldIndex.
	/// </summary>
	private bool _isReplace;
	private int _oldIndex;

	/// <summary>
	/// Any one of these state effects on the hero blocks every action in _OnUpdate.
	/// </summary>
	private System.Type[] _disableActionStateEffects;

	public float time
	{
		get
		{
			return _time;
		}
		set
		{
			_time = value;
		}
	}

	protected override void _Awake()
	{
		base._Awake();
		_preActionIndex = 0;
		mHero.spawned+= mHero_spawned;
		// Subscribed even in replay, unlike the base class handlers; both handlers run when an
		// order ends.
		_proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
		HeroAction.afterAnyAttack += HeroAction_afterAnyAttack;

		_disableActionStateEffects = new System.Type[]{typeof(Exiled),typeof(Frozen),typeof(InPetrifaction),typeof(Stunned),typeof(Polymorphed)};
	}

	private void _dotaProxy_onCurrentOrderOver()
	{
		_currentIndex = 0;
		_isActionExcutedSuccess = false;
		// Reset to 10 so the first action of the next order fires without waiting.
		_time = 10;
		if(_unlockpreAction.Count>0)
		{
			_nextAction = _unlockpreAction[0];
		}
		else if(_unlockActionOrders.Count>0)
		{
			_aiAction = _unlockActionOrders[0];
		}
	}

	private void HeroAction_afterAnyAttack(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// An attack by this hero outside the super action state clears the success flag, so the
		// next pick repeats the current index instead of advancing.
		if(attacker==mHero)
		{
			if(mHero.state!=HeroState.SUPERACTION)
				_isActionExcutedSuccess = false;
		}
	}

	private void mHero_spawned(Hero hero)
	{
		_preAction = new List<HeroAction>();
		for(int i = 0;i<layout.preAction.Count;i++)
		{
			// Layout entries are matched to the hero's own actions by GameObject; an entry with no
			// match is added as null.
			_preAction.Add(mHero.actions.Find(it=>it.gameObject == layout.preAction[i].gameObject));
		}
		
		_actionOrders = new List<HeroAction>();
		for(int i = 0;i<layout.actionOrders.Count;i++)
		{
			_actionOrders.Add(mHero.actions.Find(it=>it.gameObject == layout.actionOrders[i].gameObject));
		}
		// Built only on the first spawn. With no unlocked orders it returns before
		// _actionAIExtension and the next action are set.
		if(_unlockActionOrders==null)
		{
			_unlockActionOrders = _actionOrders.FindAll (a=>a.lowestGrade <= mHero.grade);
			_unlockpreAction = _preAction.FindAll(a=>a.lowestGrade <= mHero.grade);
			if(_unlockActionOrders.Count<=0)
			{
				Log.Debug("英雄"+mHero.gameObject.name +"的SimpleAI中的actionOrders没有可用技能,英雄当前等阶"+mHero.grade);
				return;
			}
		}

		_actionAIExtension = GetComponents<ActionAIExtension>();
		if(_unlockpreAction.Count>0)
		{
			_nextAction = _unlockpreAction[0];
		}
		else if(_unlockActionOrders.Count>0)
		{
			_aiAction = _unlockActionOrders[0];
		}
	}	
	
	protected override void _Destroy()
	{
		// Unsubscribes before base._Destroy clears _proxy.
		if(_proxy != null)
		{
			mHero.spawned-= mHero_spawned;
			_proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
			HeroAction.afterAnyAttack -= HeroAction_afterAnyAttack;
		}
		base._Destroy();
	}
	
	protected override void _OnUpdate()
	{		
		if(_proxy.isCurrentOrderOver)
		{
			return;
		}
		if(MatchManager.instance.match.isQtePause)
		{
			return;
		}
		if(MatchManager.instance.match.ExistUnExcuteAction)
		{
			return;
		}
		if(mHero.ExistStateEffect(_disableActionStateEffects))
		{
			return;
		}

		// Checked before the SUPERACTION state and pre-action checks, so a full-energy super
		// action takes priority over them.
		if(_CheckSuperAction())
		{
			superAction.Do();
			return;
		}
		if(mHero.state == HeroState.SUPERACTION)
		{
			return;
		}
		// Runs one pre-action per tick. After the last one the turn flag is cleared and
		// _nextAction moves to the first regular action.
		if(mHero.isTurnStart && CanDoPreAction())
		{
			if(_unlockpreAction.Count>0)
			{
				_ExcutePreAction(_preActionIndex);
				_preActionIndex++;
			}
			if(_preActionIndex >= _unlockpreAction.Count)
			{

				mHero.isTurnStart = false;
				_preActionIndex = 0;

				_nextAction = _unlockActionOrders[0];
			}
			else
			{
				_nextAction = _unlockpreAction[_preActionIndex];
			}

			return;
		}

		if(HeroAction.isAnyPausing)
		{
			return;
		}
		if(_unlockActionOrders.Count < 1)
		{
			return;
		}
		if(mHero.attackTimeScale >= -EPSINON && mHero.attackTimeScale <= EPSINON)
		{
			return;
		}
		// The wait uses the CD of the action that last ran. With CD 150 and scale 1, the next
		// action fires once _time reaches 1.5, since 1.5 × 100 is no longer below 150.
		_time += MatchManager.instance.deltaTime*mHero.attackTimeScale;
		if(_time*100 < _unlockActionOrders[_currentIndex].CD )
		{
			return;
		}
		if(mHero.state !=HeroState.ATTACK)
		{
			return;
		}
		
		if (mHero.GetComponent<Unreachable>() != null)
		{
			return;
		}
		// Restores the position from before a replacement so the sequence continues where it was.
		if(_isReplace)
		{
			_currentIndex = _oldIndex;
			_isReplace = false;
		}
		// After a successful action the index advances and wraps: with 3 orders and current index
		// 2, the next is 0. After an unsuccessful one the same index is retried.
		int nextActionIndex = _currentIndex+1;
		if(!_isActionExcutedSuccess)
		{
			nextActionIndex = _currentIndex;
		}
		else if(_unlockActionOrders.Count <= nextActionIndex)
		{
			nextActionIndex = 0;
		}
		
		_isReplace = false;
		// A replaceable action gives way to the first unlocked action flagged canReplaced; if
		// there is none, -1 keeps the original.
		if(_unlockActionOrders[nextActionIndex].canBeReplaced)
		{
			_oldIndex = nextActionIndex;
			int replaceIndex = _GetReplaceActionIndex();
			if(replaceIndex >= 0)
			{
				nextActionIndex = replaceIndex;
				_isReplace = true;
			}
		}
		
		nextActionIndex = _AdjustEnabledAction(nextActionIndex);

		if(nextActionIndex >= 0)
		{
			_ExcuteAction(nextActionIndex);
			// Keeps _nextAction current, since it supplies the range that CanDoPreAction tests.
			_nextAction = _unlockActionOrders[nextActionIndex>=_unlockActionOrders.Count?0:nextActionIndex];
		}
	}

	public bool CanDoPreAction()
	{
		// Pre-actions run only while the hero's distance from x 0, times 100, is inside the next
		// action's range. With no next action GetActionRange returns -1, and the test fails.
		return mHero.isTurnStart &&
			_preActionIndex < _unlockpreAction.Count &&
				UnityEngine.Mathf.Abs(matchObject.position.x) * 100 < GetActionRange();
	}
	
	public int GetActionRange()
	{
		return (_nextAction != null)?_nextAction.layout.actionRange:-1;
	}
	
	private int _GetReplaceActionIndex()
	{
		int replaceIndex = _unlockActionOrders.FindIndex(p=>{
			bool b = true;
			return p.canReplaced == b;
		});
		return replaceIndex;
	}

	private bool _CheckSuperAction()
	{
		// Heroes with isRealMine set use it automatically only in auto mode.
		return superAction != null &&	 mHero.energy >= mHero.maxEnergy && (!mHero.isRealMine || _proxy.isAuto) && mHero.CanDoSuperAction();
	}

	private void _ExcuteAction(int index)
	{
		_currentIndex = index;
		// Resets the CD timer and marks success; a later attack event from this hero clears the
		// flag again.
		_time = 0;
		_isActionExcutedSuccess = true;
		_unlockActionOrders[_currentIndex].Do();
	}

	private void _ExcutePreAction(int index)
	{
		_time = 0;
		_unlockpreAction[index].Do();
	}
	
	/// <summary>
	/// With neither Silenced nor Senescence the index stands. Otherwise it scans from index to the
	/// end, then from the start, and returns the first position at which both flags have been set:
	/// an action silence does not block and, under senescence, a magic one. It returns -1 to skip
	/// this tick.
	/// </summary>
	private int _AdjustEnabledAction(int index)
	{
		bool isSilenced = mHero.ExistStateEffect(typeof(Silenced));
		bool isSenescence = mHero.ExistStateEffect(typeof(Senescence));
		if(!isSilenced && !isSenescence)
		{
			return index;
		}

		bool canBeDisable = false;
		bool canBeDisableSilanced = false;

		for(int i = index; i < _unlockActionOrders.Count; i ++)
		{
			Damage d = _unlockActionOrders[i].GetComponent<Damage>();
			if(!isSilenced || !_unlockActionOrders[i].canBeSilended)
			{
				canBeDisable = true;
			}

			if(!isSenescence || (d != null && d.isMagic))
			{
				canBeDisableSilanced = true;
			}

			if(canBeDisable && canBeDisableSilanced)
			{
				return i;
			}
		}
		for(int i = 0; i < index; i ++)
		{
			Damage d = _unlockActionOrders[i].GetComponent<Damage>();
			if(!isSilenced || !_unlockActionOrders[i].canBeSilended)
			{
				canBeDisable = true;
			}

			if(!isSenescence || (d != null && d.isMagic))
			{
				canBeDisableSilanced = true;
			}

			if(canBeDisable && canBeDisableSilanced)
			{
				return i;
			}
		}

		return -1;
	}

	private int _CheckDisableSilencedAction()
	{
		for(int i = _currentIndex+1; i < _unlockActionOrders.Count; i ++)
		{
			if(!_unlockActionOrders[i].canBeSilended)
			{
				return i;
			}
		}
		for(int i = 0; i <= _currentIndex; i ++)
		{
			if(!_unlockActionOrders[i].canBeSilended)
			{
				return i;
			}
		}
		return -1;
	}

	private bool _CheckExtensionEquirement(HeroAction action)
	{
		bool isEquirement = true;
		foreach(ActionAIExtension extension in _actionAIExtension)
		{
			isEquirement = isEquirement && extension.CanExcute(action);
		}
		return isEquirement;
	}
}
