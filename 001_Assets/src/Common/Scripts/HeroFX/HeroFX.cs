/*
 * Ties a pooled effect object to a hero's lifetime. Setting mHero moves three subscriptions from
 * the old hero to the new one: the hero's die event and DotaProxy's onCurrentOrderOver and onQuit,
 * each of which sends the object back to the pool. It then raises the clear or reset event and
 * hook for subclasses. Awake binds the hero assigned in the inspector, and _Dispose unbinds it.
 */
using UnityEngine;
using System;
using PureMVC.Patterns;

public class HeroFX : Repeater {
    public Hero hero;
    private Hero _mHero;
    [NonSerialized]
    public bool isDestroyWhenOrderOver = true;

    public event Action onHeroResetHandler;
    public Hero mHero
    {
        get { return _mHero; }
        set
        {
            // The previous hero is unsubscribed first, so a reused object stops reacting to a hero
            // it no longer belongs to.
            if (_mHero != null)
            {
                _mHero.die -= mHero_die;
                // DotaProxy is fetched anew on each access; if none is registered, no proxy events
                // are hooked.
                if(_dotaProxy != null)
                 {
                    _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
                    _dotaProxy.onQuit -= _dotaProxy_onQuit;
                }
                if (onHeroClearHandler != null)
                    onHeroClearHandler();
                _OnHeroClear();
            }
            _mHero = value;
            if (_mHero != null)
            {
                _mHero.die += mHero_die;
                if (_dotaProxy != null)
                {
                    _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
                    _dotaProxy.onQuit += _dotaProxy_onQuit;
                }
                if (onHeroResetHandler != null)
                    onHeroResetHandler();
                _OnHeroReset();
            }
        }
    }
    public event Action onHeroClearHandler;

    protected DotaProxy _dotaProxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }

    protected virtual void _OnHeroReset()
    {
    }

    protected virtual void _OnHeroClear()
    { }

    private void Awake()
    {
        mHero = hero;
    }

    void mHero_die()
    {
        if (!Engine.isQuitting && !Application.isEditor)
        {
            _Recycle();
        }
    }

    void _dotaProxy_onCurrentOrderOver()
    {
        if (isDestroyWhenOrderOver)
            _Recycle();
    }

    void _dotaProxy_onQuit()
    {
        _Recycle();
    }

    void _Recycle()
    {
        // Unity's overloaded equality makes this false for a destroyed component, so an event that
        // arrives after destruction does nothing.
        if (this != null && gameObject != null)
        {
            Pool.Recycle(gameObject);
        }
    }

    protected override void _Dispose()
    {
        mHero = null;
    }
}
