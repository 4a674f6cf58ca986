/*
 * Base for components on a hero: it finds the Hero on the same object and removes itself when the
 * hero dies or the current order ends, unless the matching flag is cleared. It also manages one
 * persistent FX by ID. Subclasses show the FX with AddPersistentFX and cue it with Occur. On
 * removal both subscriptions are dropped and an FX-end frame is pushed.
 */
using UnityEngine;

public class HeroEffect : MatchBehavior
{
  public bool isAliving
  {
    get
    {
      return _isAliving;
    }
  }

  public EffectPos fxPos = EffectPos.HEAD;
  /// <summary>
  /// Stays -1 until an FX is added; only positive IDs send FX frames.
  /// </summary>
  private int _fxID = -1;
  
  private Hero _mHero;
  protected Hero mHero
  {
    get
    {
      if( _mHero == null )
      {
        _mHero = GetComponent<Hero>();
      }
      return _mHero;
    }
  }
  /// <summary>
  /// The die and order-over handlers read these flags when the events fire, so subclasses may still
  /// change them after base._Start.
  /// </summary>
  protected bool _isDestroyWhenHeroDie = true;
  protected bool _isDestroyWhenOrderOver = true;
  protected bool _isAliving = true;
  
  protected DotaProxy _dotaProxy
  {
    get
    {
      return PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
    }
  }

  protected override void _Start()
  {
    mHero.die += mHero_die;
    _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
  }

  void _dotaProxy_onCurrentOrderOver()
  {
    if( _isDestroyWhenOrderOver )
    {
      Destroy(this);
    }
  }

  void mHero_die ()
  {
    if( _isDestroyWhenHeroDie )
    {
      Destroy(this);
    }
  }

  protected override void _Destroy()
  { _isAliving = false;
    mHero.die -= mHero_die;
    if( _dotaProxy != null )
    {
      _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
    }
    if( _fxID > 0 && !MatchManager.instance.isQuickly  )
    {
      MatchManager.instance.PushFrameData(new FFXDie(_fxID));
    }
    base._Destroy();
  }

  /*!
   * 效果发生，播放fx
   */
  protected void Occur()
  {
    if( _fxID > 0 && !MatchManager.instance.isQuickly )
    {
      MatchManager.instance.PushFrameData(new FFXOccor(_fxID));
    }
  }

  protected void AddPersistentFX(GameObject fx)
  {
    if( fx == null )
      return;
    // The order-over flag is read at this call, so a subclass must set it first for the FX to
    // follow the same rule.
    _fxID = mHero.AddHeroFX(fx, fxPos,null,_isDestroyWhenOrderOver);
  }
}
