/*
 * Shows a pooled, animated hero with its name and a background chosen from the hero background
 * table; clicking enter recycles the panel. SetHeroInfo fills the panel and can register a
 * callback. _Dispose runs that callback once and clears it, then unhooks the button and returns
 * the animation object to the pool.
 */
using UnityEngine;
using System;

public class NewHeroAnimationPanel : Panel
{
	private Layout_NewHeroAnimationPanel _mLayout;
	private Layout_NewHeroAnimationPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_NewHeroAnimationPanel>();
			}
			return _mLayout;
		}
	}
	public UIButton btnEnter
	{
		get { return _layout.btnEnter; }
	}
	public UILabel txtHeroName
	{
		get { return _layout.txtHeroName; }
	}
	public UITexture imgBg
	{
		get { return _layout.imgBg; }
	}
	public Transform animationParent
	{
		get { return _layout.animationParent; }
	}

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
	}
	

	private void _OnClickEnter(GameObject go)
	{
		Pool.Recycle(gameObject);
	}

    public void SetHeroInfo(int heroTplId, System.Action onEnter = null)
    {
        HeroData heroData = HeroManager.instance.GetAllHeroByPetid(heroTplId);
        txtHeroName.text = heroData.name;
        CreateHeroAnimation(heroTplId);

        HeroBgTplItem bgItem = null;
        // Linear scan for the first row whose hero_id matches. When no row matches, the miss is
        // logged and a default row with BG 0 is used.
        foreach (var item in TPLManager.instance.heroBgTplitmes)
        {
            if (item.hero_id == heroTplId)
            {
                bgItem = item;
                break;
            }
        }
        if (bgItem == null)
        {
            Log.Error("Hero Bg Item No Find In HeroBgTpl !!! Hero ID : " + heroTplId);
            bgItem = new HeroBgTplItem();
            bgItem.hero_id = heroTplId;
            bgItem.BG = 0;
        }
        // BG 2 selects BG_hero01; BG 1, BG 0 and any other value use BG_hero02.
        switch (bgItem.BG)
        {
            case 1:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero02");
                break;
            case 2:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero01");
                break;
            default:
                imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", "BG_hero02");
                break;
        }

        // A null callback keeps any callback registered earlier instead of clearing it.
        if (onEnter != null)
        {
            _onEnter = onEnter;
        }
    }

	private event Action _onEnter;
	private GameObject goHeroAnimation;
	private void CreateHeroAnimation(int heroTplId)
	{
		// The pool key is the template ID followed by _animation; for example, ID 1001 gives
		// 1001_animation.
		goHeroAnimation = Pool.Get(heroTplId + "_animation", animationParent, "ANIMATION");
		goHeroAnimation.transform.localScale = Vector3.one * 50;
		// Iterating a Transform visits only direct children, so deeper descendants keep their own
		// layer.
		foreach (Transform child in goHeroAnimation.transform)
		{
			child.gameObject.layer = LayerMask.NameToLayer("UIFX");
		}
		// Loops the STATIC animation on track 0.
		goHeroAnimation.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, HeroAnimation.STATIC.ToString(), true);
	}

	protected override void _Dispose()
	{
		// The callback runs at most once per registration, because it is set to null right after
		// it runs.
		if (_onEnter != null)
		{
			_onEnter();
			_onEnter = null;
		}

		Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;

		if (goHeroAnimation != null)
		{
			Pool.Recycle(goHeroAnimation);
		}
	}
}
