/*
 * Shows this object only while the Spine animation that has just started matches one of legalShow
 * by name, and hides it otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationFXShower : MonoBehaviour
{
  public List<HeroAnimation> legalShow;

  public SkeletonAnimation mAnimation;
  // Use this for initialization
  void Start ()
  {
    mAnimation.state.Start += state_Start;
  }

  void state_Start (Spine.AnimationState state, int trackIndex)
  {
    // Matches by enum names, so each HeroAnimation entry must be spelled like the Spine animation.
    bool include = legalShow.Exists(l=>l.ToString() == mAnimation.AnimationName);
    if( include && ! gameObject.activeSelf  )
    {
      gameObject.SetActive(true);
    }
    else if( !include && gameObject.activeSelf )
    {
      gameObject.SetActive(false);
    }
  }
  
  void OnDestroy ()
  {
    mAnimation.state.Start -= state_Start;
  }
}
