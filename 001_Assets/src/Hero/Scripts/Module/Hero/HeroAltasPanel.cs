/*
 * Panel that shows a hero card with name, type icon, skill icons, star count and grade colour.
 * Clicking the card toggles it between its resting pose and an enlarged pose. The enlarged pose is
 * moved to _targetPosition, turned 90 degrees about Z and scaled to the size from _GetMaxSize. A
 * coroutine interpolates between the two poses over _rotationTime seconds. Awake stores the
 * resting transform and _Init restores it on each open, so a reopened panel starts unrotated.
 * While animating, touch is disabled, the mask is shown and _isShowFinished rejects further
 * clicks.
 */
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using UnityEngine;

public class HeroAltasPanel : Panel
{
    private Layout_HeroAltasPanel _mLayout = null;

    private Layout_HeroAltasPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroAltasPanel>();
            }

            return _mLayout;
        }
    }

    private Animation _animHeroAltas;

    public UITexture pngHeroAltas { get { return _layout.pngHeroAltas; } }
    public UISprite pngGrade { get { return _layout.pngGrade; } }
    public UISprite pngMark { get { return _layout.pngMark; } }
    public UISprite imgHeroType { get { return _layout.imgHeroType; } }
    public List<UISprite> pngStar { get { return _layout.pngStar; } }
    public List<UISprite> imgSkillList { get { return _layout.imgSkillList; } }
    public UILabel txtHeroName { get { return _layout.txtHeroName; } }
    public Vector3 _targetPosition { get { return _layout._targetPosition; } }

    /// <summary>
    /// True while the card is in, or heading to, the enlarged pose.
    /// </summary>
    private bool _isShowing = false;

    private Vector3 _localPosHeroAltas;
    private Quaternion _rotateHeroAltas;
    private Vector3 _localScaleHeroAltas;
    private Vector3 _targetlocalScaleHeroAltas;

    /// <summary>
    /// False only while the rotation coroutine runs; used as the click guard.
    /// </summary>
    private bool _isShowFinished = true;
    private float _rotationTime = 0.2f;

    /// <summary>
    /// Grade tint colours, given as 0–255 RGB divided into Unity's 0–1 range.
    /// </summary>
    private Color _colorGreen = new Color(162 / 255.0f, 221 / 255.0f, 110 / 255.0f);
    private Color _colorPurple = new Color(176 / 255.0f, 96 / 255.0f, 214 / 255.0f);
    private Color _colorBule = new Color(120 / 255.0f, 223 / 255.0f, 1);
    /// <summary>
    /// Runs once, before any rotation, so the stored values are the card's true resting transform.
    /// </summary>
    protected void Awake()
    {
        base.Awake();        
        _localPosHeroAltas = pngHeroAltas.transform.localPosition;
        _rotateHeroAltas = pngHeroAltas.transform.rotation;
        _localScaleHeroAltas = pngHeroAltas.transform.localScale;
    }
    protected override void _Init()
    {
        _animHeroAltas = pngHeroAltas.transform.transform.GetComponent<Animation>();
        pngHeroAltas.transform.localPosition = _localPosHeroAltas;
        pngHeroAltas.transform.rotation = _rotateHeroAltas;
        pngHeroAltas.transform.localScale = _localScaleHeroAltas;

        // pngMark is sized to fill the target area but stays hidden until the card is enlarged.
        Vector2 maxSize = _GetMaxSize();
        pngMark.width = (int)maxSize.x;
        pngMark.height = (int)maxSize.y;
        pngMark.gameObject.SetActive(false);

        // Computed per open from the current max size.
        _targetlocalScaleHeroAltas = _GetTargetScale(maxSize);

        _isShowing = false;
        _isShowFinished = true;

        // Added here and removed in _Dispose, which keeps one handler per open.
        Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick += _OnHeroAltasClick;
        // Replays the panel's entry tween from its start on every open.
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick -= _OnHeroAltasClick;
    }

    private void _OnCloseBtnClick(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void _OnHeroAltasClick(GameObject go)
    {
        // Clicks during an animation are ignored; otherwise the target state flips and the
        // coroutine restarts.
        if (_isShowFinished)
        {
            DisableTouch();
            _isShowFinished = false;
            _isShowing = !_isShowing;
            pngMark.gameObject.SetActive(true);

            StopCoroutine("_RotationHero");
            StartCoroutine("_RotationHero");
        }
    }

    IEnumerator _RotationHero()
    {
        MaskShow();
        float tempTime = 0;
        // step runs 0→1 when showing and 1→0 when hiding. For example, at tempTime 0.1 of 0.2 the
        // step is 0.5: halfway moved and scaled, rotated 45 degrees.
        while (tempTime <= _rotationTime)
        {
            float step;
            if (_isShowing)
            {
                step = tempTime / _rotationTime;
            }
            else
            {
                step = (_rotationTime - tempTime) / _rotationTime;
            }

            pngHeroAltas.transform.localPosition = _localPosHeroAltas + (_targetPosition - _localPosHeroAltas) * step;
            Quaternion newQua = new Quaternion();
            newQua.eulerAngles = new Vector3(0, 0, 90 * step);
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _localScaleHeroAltas + (_targetlocalScaleHeroAltas - _localScaleHeroAltas) * step;
            tempTime += Time.deltaTime;
            yield return null;
        }

        // The loop stops on a frame-time boundary with step short of its end value, so the final
        // pose is set exactly here.
        if (_isShowing)
        {
            pngHeroAltas.transform.localPosition = _targetPosition;
            Quaternion newQua = new Quaternion();
            newQua.eulerAngles = new Vector3(0, 0, 90);
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _targetlocalScaleHeroAltas;
        }
        else
        {
            pngHeroAltas.transform.localPosition = _localPosHeroAltas;
            Quaternion newQua = new Quaternion();
            newQua.eulerAngles = Vector3.zero;
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _localScaleHeroAltas;
        }

        // The mark stays visible only while the card is enlarged.
        pngMark.gameObject.SetActive(_isShowing);
        // Waits one more frame before touch is re-enabled.
        yield return null;

        if (!_isShowFinished)
        {
            EnableTouch();
            _isShowFinished = true;
        }
        MaskHide();
    }

    /// <summary>
    /// Reads the owned-hero table and uses dynamicData, so the hero must be owned.
    /// </summary>
    public void UpdataHeroAltas(int currentHeroTplID)
    {
        var data = HeroManager.instance.GetHeroByPetid(currentHeroTplID);
        pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", data.heroAtlas);
        // Falls back to the default card art when the named texture yields null.
        if (pngHeroAltas.mainTexture == null)
        {
            pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", data.defaultHeroAtlas);
        }

        txtHeroName.text = data.name;

        switch (data.type)
        {
            case HeroType.Agility:
                imgHeroType.spriteName = "Agility";
                break;
            case HeroType.Intelligence:
                imgHeroType.spriteName = "Intelligence";
                break;
            case HeroType.Strength:
                imgHeroType.spriteName = "Strength";
                break;
            default:
                break;
        }

        // Loops over the hero's skills, so imgSkillList needs at least that many sprites; any
        // extra sprites keep their old icons.
        var skillsCount = data.skills.Count;
        for (var s = 0; s < skillsCount; s++)
        {
            imgSkillList[s].spriteName = data.skills[s].icon;
        }

        for (var s = 0; s < pngStar.Count; s++)
        {
            if (s < data.dynamicData.star)
            {
                pngStar[s].gameObject.SetActive(true);
            }
            else
            {
                pngStar[s].gameObject.SetActive(false);
            }
        }

        // Grade 1 is white, 2–3 green, 4–6 blue, and any other value (0 or 7 and up) purple.
        switch (data.dynamicData.grade)
        {
            case 1:
                pngGrade.color = Color.white;
                break;
            case 2:
            case 3:
                pngGrade.color = _colorGreen;
                break;
            case 4:
            case 5:
            case 6:
                pngGrade.color = _colorBule;
                break;
            default:
                pngGrade.color = _colorPurple;
                break;
        }
    }

    /// <summary>
    /// Because the card is shown turned 90 degrees, its width is fitted to the area's height and
    /// its height to the area's width, and the smaller ratio wins. For example, area (400, 600) and
    /// card 300×500 give 600/300 = 2 and 400/500 = 0.8, so the scale is 0.8.
    /// </summary>
    protected Vector3 _GetTargetScale(Vector2 sceneSize)
    {
        Vector3 tempScale = Vector3.zero;
        float hSca = sceneSize.y / pngHeroAltas.width;
        float vSca = sceneSize.x / pngHeroAltas.height;
        float scale = Mathf.Min(hSca, vSca);
        tempScale = new Vector3(scale, scale, scale);
        return tempScale;
    }
}
