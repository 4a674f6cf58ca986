/*
 * Runs a tap-the-stars mini game. Awake finds the three labels by name and attaches a StarSprite
 * and a click handler to every sprite named "star_…". Start collects those stars into a static
 * pool, works out a spawn rectangle from the screen-fitted UI size, places each star at a random
 * spot in it and activates it. Clicks turn active stars to ToDeath and count hits, and Update
 * clears the combo once no active star has been clicked for over a second. Several fields are
 * static, so they are shared by every instance, and the last instance to run Awake or Start
 * overwrites them.
 */
using Basic;
using System;
using UnityEngine;

public class HitStar : MonoBehaviour
{
    /// <summary>
    /// Longest gap, in seconds, between active-star clicks before Update clears the combo.
    /// </summary>
    private const float MAX_HIT_TIMTE = 1f;



    private static UILabel _txtComboHit = null;
    /// <summary>
    /// Filled in Start and read by the static GetRandomPosition, so positions are only meaningful
    /// after Start has run.
    /// </summary>
    private static Rect _rtBtnArea = new Rect(0, 0, 0, 0);

    Vector3[] starPositions;
    private static int _comboHitTimes = 0;
    /// <summary>
    /// Setting the count also rewrites the combo label, so _txtComboHit must have been found in
    /// Awake first.
    /// </summary>
    public static int comboHitTimes
    {
        get { return _comboHitTimes; }
        set
        {
            _comboHitTimes = value;
            _txtComboHit.text = "Combo +" + _comboHitTimes.ToString();
        }
    }

    private UILabel _txtRank;
    private UILabel _txtHitNum;

    private static int _spriteWidth = 0;
    private static int _spriteHeight = 0;

    /// <summary>
    /// Matches child labels by exact GameObject name; the loop stops early once all three are
    /// found.
    /// </summary>
    void Awake()
    {
        UILabel[] nodes = GetComponentsInChildren<UILabel>();

        for (int i = 0; i < nodes.Length; ++i)
        {
            if (nodes[i].gameObject.name == "txtComboHit")
            {
                _txtComboHit = nodes[i];
            }

            if (nodes[i].gameObject.name == "txtRank")
            {
                _txtRank = nodes[i];
            }

            if (nodes[i].gameObject.name == "txtHitNum")
            {
                _txtHitNum = nodes[i];
            }

            if (_txtRank != null && _txtComboHit != null && _txtHitNum != null)
            {
                break;
            }
        }

        UISprite[] nodeStars = GetComponentsInChildren<UISprite>();

        for( int i = 0; i < nodeStars.Length; ++i)
        {
            // Only sprites whose name starts with "star_" become clickable stars.
            if( nodeStars[i].gameObject.name.StartsWith( "star_"))
            {                
                nodeStars[i].gameObject.AddComponent<StarSprite>();

                UIEventListener.Get(nodeStars[i].gameObject).onClick += _OnClick;
            }
        }


    }

    private float _lastOnClickTime = 0f;
    private int hitNum = 0;
    /// <summary>
    /// A click counts only if the star is Active. A plain Star goes ToDeath and adds one hit. Any
    /// other type sweeps the whole pool and turns every active star to ToDeath, the clicked one
    /// included, adding one hit for each.
    /// </summary>
    private void _OnClick(GameObject go)
    {
        StarSprite star = go.GetComponent<StarSprite>();
        if( null == star)
        {
            Log.Error(" StarSprite script no found in " + go.name);
            return;
        }

        if (star.state == StarSpriteState.Active)
        {
            // Any click on an active star restarts the combo timeout checked in Update.
            _lastOnClickTime = 0;
            if (star.starType == StarSpriteType.Star)
            {
                star.state = StarSpriteState.ToDeath;
                hitNum += 1;

            }
            else
            {
                for (int i = 0; i < starPool.Length; ++i)
                {
                    if (starPool[i].state == StarSpriteState.Active)
                    {
                        starPool[i].state = StarSpriteState.ToDeath;
                        hitNum += 1;
                    }
                }
            }
        }
        _txtHitNum.text = hitNum.ToString();
    }

    /// <summary>
    /// Static so the static HaveBomb and the click handler can reach the pool collected in Start.
    /// </summary>
    private static StarSprite[] starPool;

    /// <summary>
    /// Uses the first star's sprite size for all stars. With no StarSprite children it logs and
    /// returns, leaving the spawn area and positions unset.
    /// </summary>
    void Start()
    {
        starPool = GetComponentsInChildren<StarSprite>();
        if (starPool == null ||starPool.Length == 0)
        {
            Log.Error(" starPool is null ! in gameObje + " + gameObject.name);
            return;
        }

        _spriteWidth = starPool[0].GetComponent<UISprite>().width;
        _spriteHeight = starPool[0].GetComponent<UISprite>().height;

        Vector2 max = _GetMaxSize();

        // Insets the area by 1.5 sprite sizes. With max 1136×640 and 80×80 sprites: x = -448, y =
        // 200, width = 896, height = -272, so x runs -448..448 and the area runs from y 200 down
        // to y -72.
        float x = -max.x * 0.5f + _spriteWidth * 1.5f;
        float y = max.y * 0.5f - _spriteHeight * 1.5f;
        float width = max.x - _spriteWidth * 3f;
        float height = -max.y * 0.8f + _spriteHeight * 3f;


        _rtBtnArea.Set(x, y, width, height);

		for (int i = 0; i < starPool.Length; ++i)
		{
			starPool[i].tran.localPosition = GetRandomPosition();
            starPool[i].UpdateState(StarSpriteState.Active);
		}
    }

    /// <summary>
    /// Fits UISIZE to the screen aspect. With UISIZE 960×640 and a 1136×640 screen, the screen is
    /// wider, so the result is 1136×640; with a 1024×768 screen, it is 960×720.
    /// </summary>
    protected Vector2 _GetMaxSize()
    {
        Vector2 max = Vector2.zero;
        if (AspectUtility.screenWidth * GameConfig.UISIZE.y > AspectUtility.screenHeight * GameConfig.UISIZE.x)//at height of GameConfig.UISIZE.y
        {
            max.x = GameConfig.UISIZE.y * AspectUtility.screenWidth / AspectUtility.screenHeight;
            max.y = GameConfig.UISIZE.y;
        }
        else
        {
            max.x = GameConfig.UISIZE.x;
            max.y = GameConfig.UISIZE.x * AspectUtility.screenHeight / AspectUtility.screenWidth;
        }

        return max;
    }

    /// <summary>
    /// Draws x and y uniformly between the edges of _rtBtnArea; z stays 0.
    /// </summary>
    public static Vector3 GetRandomPosition()
    {
        Vector3 position = Vector3.zero;

        position.x = UnityEngine.Random.Range(_rtBtnArea.xMin, _rtBtnArea.xMax);
        position.y = UnityEngine.Random.Range(_rtBtnArea.yMin, _rtBtnArea.yMax);

        return position;
    }

    public static bool HaveBomb()
    {
        return Array.Exists(starPool, p => p.starType == StarSpriteType.Bomb);
    }

    void Update()
    {
        _lastOnClickTime += Time.deltaTime;
        if (_lastOnClickTime > MAX_HIT_TIMTE)
        {
            // Writes the field directly rather than through comboHitTimes, so the label is emptied
            // instead of reading "Combo +0".
            _comboHitTimes = 0;
            _txtComboHit.text = string.Empty;

        }
    }

}
