/*
 * Drives one star or bomb sprite through a repeating life cycle: Active picks the sprite kind,
 * ToDeath fades it out over _dieDelayTime seconds, and Death moves it to a random spot from
 * HitStar and makes it Active again. The state setter and UpdateState run the same switch, so
 * setting ToDeath starts the whole chain, which ends back in Active in the same frame the fade
 * finishes. HitStar's shared combo counter and bomb check link all sprites together.
 */
using UnityEngine;
using System.Collections;

public class StarSprite : MonoBehaviour
{
    const string STAR_SPRITE_NAME = "ghyz12";
    const string Bomb_SPRITE_NAME = "ghyz11";

    StarSpriteType _starType;
    StarSpriteState _state;

    UISprite _imgSprite;
    Transform _tran;
    /// <summary>
    /// Fade duration in seconds; _ExecuteToDeath counts elapsed deltaTime against it.
    /// </summary>
    float _dieDelayTime = 0.5f;

    public Transform tran { get { return _tran; } set { _tran = value; } }

    public StarSpriteType starType
    {
        get { return _starType; }
        set
        {
            if (value != _starType)
            {
                _starType = value;
                _UpdateStarType(_starType);
            }
        }
    }
    public StarSpriteState state
    {
        get { return _state; }
        set
        {
            if (_state != value)
            {
                _state = value;
                UpdateState(_state);
            }
        }
    }

    public UISprite imgSprite
    {
        get { return _imgSprite; }
        set
        {
            _imgSprite = value;
        }
    }

    /// <summary>
    /// Sets the starting state fields directly, so neither _UpdateStarType nor _ExecuteActive runs
    /// here and the sprite keeps the name it already has.
    /// </summary>
    void Awake()
    {
        _tran = gameObject.transform;
        _imgSprite = GetComponent<UISprite>();
        if (_imgSprite == null)
        {
            Log.Error(" _imgSprite no found in " + gameObject.name);
        }
        _starType = StarSpriteType.Star;
        _state = StarSpriteState.Active;
    }

    void _UpdateStarType(StarSpriteType type)
    {
        switch (type)
        {
            case StarSpriteType.Star:
                _imgSprite.spriteName = STAR_SPRITE_NAME;
                break;
            case StarSpriteType.Bomb:
                _imgSprite.spriteName = Bomb_SPRITE_NAME;
                break;
        }
    }

    public void UpdateState(StarSpriteState newState)
    {
        _state = newState;
        switch (newState)
        {
            case StarSpriteState.Active:
                _ExecuteActive();
                break;
            case StarSpriteState.ToDeath:
                StartCoroutine(_ExecuteToDeath());
                break;
            case StarSpriteState.Death:
                _ExecuteDeath();
                break;
        }
    }

    IEnumerator _ExecuteToDeath()
    {
        // The combo counter grows when the fade starts, and only for stars, not bombs.
        if (starType == StarSpriteType.Star)
        {
            HitStar.comboHitTimes += 1;
        }
        float dieTime = 0;
        while (true)
        {
            yield return null;
            dieTime += Time.deltaTime;
            if (dieTime < _dieDelayTime)
            {
                // Alpha falls linearly from 1 to 0: at dieTime 0.25 with the 0.5 default, 1 - 0.25
                // / 0.5 gives 0.5.
                _imgSprite.alpha = Mathf.Lerp(0f, 1f, 1.0f - dieTime / _dieDelayTime);
            }
            else
            {
                _imgSprite.gameObject.SetActive(false);
                UpdateState(StarSpriteState.Death);
                break;
            }
        }
    }

    void _ExecuteActive()
    {
        // Integer Random.Range excludes its upper bound, so it yields 1 to 99 and 10 of those 99
        // values make a bomb, and only while HitStar reports no bomb.
        if (!HitStar.HaveBomb() && UnityEngine.Random.Range(1, 100) <= 10)
        {
            starType = StarSpriteType.Bomb;
        }
        else
        {
            starType = StarSpriteType.Star;
        }

        _imgSprite.gameObject.SetActive(true);
        _imgSprite.alpha = 1f;
    }

    void _ExecuteDeath()
    {
        // Relocates before reactivating, so the sprite reappears at its new position.
        _tran.localPosition = HitStar.GetRandomPosition();
        UpdateState(StarSpriteState.Active);
    }





}
