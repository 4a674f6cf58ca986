/*
 * Renders a hero's skeleton animation through a child camera named "HeroCamera" into a render
 * texture. When that camera has no target, Awake creates a temporary 512x512 texture and OnDestroy
 * releases it. CreateAnimationHero loads the hero asynchronously, takes it from the pool, scales
 * it and starts a looping Idle. The play methods then swap clips, queuing Idle after any one-shot
 * clip. _heroTplID remembers which template is shown, and _RecyleHero clears it together with the
 * cached animation.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using UnityEngine;

public class HeroAnimationCamera : MonoBehaviour
{
    private Camera _heroCamera;

    /// <summary>
    /// Looked up on first access and cached afterwards.
    /// </summary>
    public Camera heroCamera
    {
        get
        {
            if (_heroCamera == null)
            {
                _heroCamera = UIUtil.GetChildByName<Camera>(gameObject, "HeroCamera");
            }
            return _heroCamera;
        }
    }

    protected GameObject _mHero;

    protected SkeletonAnimation _mHeroAnimation;

    /// <summary>
    /// The cache is cleared by _RecyleHero, so a newly pooled hero gets its own component lookup.
    /// This returns null while no hero is loaded.
    /// </summary>
    protected SkeletonAnimation _heroAnimation
    {
        get
        {
            if (_mHero != null)
            {
                if (_mHeroAnimation == null)
                {
                    _mHeroAnimation = _mHero.GetComponentInChildren<SkeletonAnimation>();
                }
                return _mHeroAnimation;
            }
            else return null;
        }
    }

    /// <summary>
    /// Candidate clips for PlayRandAnimation. A clip is only played if the current skeleton defines
    /// it.
    /// </summary>
    private List<string> _animationName;

    private int _heroTplID;

    private string _animationPlayName;

    /// <summary>
    /// Set only when Awake created the texture, so OnDestroy releases only textures this component
    /// allocated.
    /// </summary>
    private RenderTexture _tempTexture;

    void Awake()
    {
        if (heroCamera.targetTexture == null)
        {
            RenderTexture rt = RenderTexture.GetTemporary(512, 512, 0, RenderTextureFormat.ARGB32);
            rt.anisoLevel = 0;
            rt.filterMode = FilterMode.Bilinear;
            heroCamera.targetTexture = rt;
            _tempTexture = rt;
            heroCamera.pixelRect = new Rect(0, 0, 512, 512);
        }

        _animationName = new List<string>();
        _animationName.Add(HeroAnimation.Idle.ToString());
        _animationName.Add(HeroAnimation.Drink.ToString());
        _animationName.Add(HeroAnimation.Snore.ToString());
        _animationName.Add(HeroAnimation.Back.ToString());
        _animationName.Add(HeroAnimation.See.ToString());
        _animationName.Add(HeroAnimation.Turnback.ToString());
    }

    void OnDestroy()
    {
        _RecyleHero();
        if (_tempTexture != null)
        {
            // The camera is detached before release so it does not keep rendering into a returned
            // texture.
            if (_heroCamera != null && _heroCamera.targetTexture == _tempTexture) _heroCamera.targetTexture = null;
            RenderTexture.ReleaseTemporary(_tempTexture);
            _tempTexture = null;
        }
    }

    private void _RecyleHero()
    {
        // Resetting to 0 means the next CreateAnimationHero call with a nonzero id loads again.
        _heroTplID = 0;
        _mHeroAnimation = null;

        if (_mHero != null)
        {
            Pool.Recycle(_mHero);
            _mHero = null;
        }
    }

    public void CreateAnimationHero(int tplId)
    {
        // Does nothing while inactive or when the same template is already shown.
        if (gameObject.activeSelf)
        {
            if (_heroTplID != tplId)
            {
                _RecyleHero();
                _heroTplID = tplId;

                VersionHelper.instance.LoadHero(_heroTplID, () =>
                    {
                        // The pool key is the template id followed by "_animation", and the hero
                        // is parented under this transform.
                        _mHero = Pool.Get(_heroTplID + "_animation", transform, "ANIMATION");
                        _mHero.transform.localScale = Vector3.one * 70;
                        _heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
                    });
            }
        }
    }

    /// <summary>
    /// Returns the duration of the chosen one-shot clip, or 0 for Snore (which loops) or when no
    /// hero is loaded. Example: if the skeleton has only Idle and Drink, the pick is between those
    /// two. Choosing Drink plays it once, queues Idle with zero delay and returns Drink's Duration.
    /// </summary>
    public float PlayRandAnimation()
    {
        if (_heroAnimation == null) return 0;
        List<string> tmp = _animationName.FindAll(name =>
            {
                return _heroAnimation.skeleton.Data.FindAnimation(name) != null;
            });
        _animationPlayName = tmp[Random.Range(0, tmp.Count)];

        if (_animationPlayName == HeroAnimation.Snore.ToString())
        {
            _heroAnimation.state.SetAnimation(0, _animationPlayName, true);
            return 0;
        }
        else
        {
            _heroAnimation.state.SetAnimation(0, _animationPlayName, false);
            _heroAnimation.state.AddAnimation(0, HeroAnimation.Idle.ToString(), true, 0);
            return _heroAnimation.skeleton.Data.FindAnimation(_animationPlayName).Duration;
        }
    }


    public int GetCurrentHeroId()
    {
        return _heroTplID;
    }

    /// <summary>
    /// Plays Back once and then Idle if the skeleton has Back. Otherwise it loops Idle.
    /// </summary>
    public void PlayAppointAnimation()
    {
        if (_heroAnimation == null) return;
        if (_heroAnimation.skeleton.Data.FindAnimation(HeroAnimation.Back.ToString()) != null)
        {
            _PlayAppointAnimation(HeroAnimation.Back.ToString(), false);
        }
        else
        {
            _heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
        }
    }

    private void _PlayAppointAnimation(string name, bool isLoop)
    {
        _heroAnimation.state.SetAnimation(0, name, isLoop);
        // A one-shot clip is followed by a looping Idle, so the hero never stops on its last
        // frame.
        if (!isLoop)
        {
            _heroAnimation.state.AddAnimation(0, HeroAnimation.Idle.ToString(), true, 0);
        }
    }
}
