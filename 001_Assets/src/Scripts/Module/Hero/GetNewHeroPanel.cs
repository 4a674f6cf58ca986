/*
 * Panel that announces a newly obtained hero. UpdateGetNewHeroPanel fills in card art, name, type
 * icon, skill icons, an info line and the starting star count, then starts a LotteryRotation from
 * the panel position recorded in _Init. Clicking the mask recycles the panel. _Dispose then runs
 * the callback stored by the last update and clears it.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using UnityEngine;

public class GetNewHeroPanel : Panel
{
    private Layout_GetNewHeroPanel _mLayout = null;
    /// <summary>
    /// Expected number of star objects; a shortfall only logs and does not stop the update.
    /// </summary>
    static int MAX_STAR_NUM = 5;

    private Layout_GetNewHeroPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetNewHeroPanel>();
            }

            return _mLayout;
        }
    }

    public UITexture imgHeroAltas { get { return _layout.imgHeroAltas; } }
    public UISprite imgHeroType { get { return _layout.imgHeroType; } }
    public UILabel txtInfo { get { return _layout.txtInfo; } }
    /// <summary>
    /// Fetched through Pool from the layout object on first use, then cached.
    /// </summary>
    private LotteryRotation _heroRotation = null;
    public LotteryRotation heroRotation
    {
        get
        {
            if (_heroRotation == null)
            {
                _heroRotation = Pool.GetComponent<LotteryRotation>(_layout.heroRotation);
            }
            return _heroRotation;
        }
    }
    public GameObject[] objStarLevel { get { return _layout.objStarLevel; } }
    public List<UISprite> imgSkillList { get { return _layout.imgSkillList; } }
    public UILabel txtHeroName { get { return _layout.txtHeroName; } }

    private Vector3 _vec3StartPosition;
    private Action _okAction;

    protected override void _Init()
    {
        if(Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }
        // Recorded at init and later used as the rotation's start position.
        _vec3StartPosition = transform.localPosition;
    }


    private void _OnClickClose(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        if(Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        }
        // The callback runs when the panel is disposed (closed), then is cleared, so it fires at
        // most once per opening.
        if (this._okAction != null)
        {
            this._okAction();
        }
        _okAction = null;
    }

    public void UpdateGetNewHeroPanel(int heroTplId, string info = "", Action action = null)
    {
        // Looks up the full hero table, so heroes not yet owned also resolve.
        var data = HeroManager.instance.GetAllHeroByPetid(heroTplId);
        imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", data.heroAtlas);
        if (imgHeroAltas.mainTexture == null)
        {
            imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", data.defaultHeroAtlas);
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

        // Skill slots are filled from 1-based skill indexes. A slot with no template is skipped
        // and keeps its previous sprite.
        var skillsCount = imgSkillList.Count;
        for (var s = 0; s < skillsCount; s++)
        {
            var temp = HeroManager.instance.GetSkillTpl(data.tplID, s + 1);
            if (temp == null)
            {
                Log.Debug("temp is null");
                continue;
            }
            imgSkillList[s].spriteName = temp.icon.ToString();
        }

        txtInfo.text = info;

        var maxStar = objStarLevel.Length;
        if (maxStar < MAX_STAR_NUM)
        {
            Log.Debug("Star object num error !!!!");
        }
        // Stars show the count derived from the hero's birth soul stones. For example, starLevel 3
        // with 5 star objects activates the first 3 and hides the other 2.
        var starLevel = HeroManager.instance.GetStarLevelByBirthSoulStone(data.birthSoulStone);
        for (var i = 0; i < maxStar; i++)
        {
            if (i < starLevel)
            {
                objStarLevel[i].SetActive(true);
            }
            else
            {
                objStarLevel[i].SetActive(false);
            }
        }

        heroRotation.enabled = true;
        heroRotation.Init(_vec3StartPosition, 0f);
        // A null action leaves any earlier stored callback in place.
        if(action != null)
        {
            _okAction = action;
        }
        
    }
    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }
}
