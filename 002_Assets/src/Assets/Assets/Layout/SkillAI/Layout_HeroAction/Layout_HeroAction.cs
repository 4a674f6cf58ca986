/*
 * Holds the settings of one hero action as public fields on a MonoBehaviour, so Unity stores them
 * and they are set in the Inspector. It declares no methods. The other action layouts derive from
 * it and add their own fields on top.
 */
using UnityEngine;

public class Layout_HeroAction : MonoBehaviour {

    public HeroAnimation mHeroAnimation;
    public SkillPos skillPos;

    public bool isSuperAction;

    public float superScale;
    
    public bool hightlightTarget;

    public int pauseWait;

    //--------------cancel----------------------------
    public bool canCancelOther;

    public bool canBeCanceled;

    public bool canBeSilended;

    public bool canBeReplaced;

    public bool canReplaced;

    public int lowestGrade;

    public GameObject attackFX;

    public bool attackFXOnTarget;

    public int attackFXDelay;

    public EffectPos attackFXPosition = EffectPos.Bottom;

    public AudioClip attackSFX;

    public string sAttackSFX;

    public int attackSFXDelay;

    public GameObject hitFX;
    
    public int CD;

    /// <summary>
    /// New components start this at -1, while the other int fields here start at zero.
    /// </summary>
    public int actionRange = -1;
    
    public int maxPreferredCount;

    public bool canPreferredSameHero;
    
    public bool isCastMode;

    public bool forceQuit;

}
