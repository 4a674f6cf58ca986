/*
 * Layout_Panel subclass holding a hero texture, grade, mark and type sprites, star and skill
 * sprite lists, a name label and a _targetPosition vector.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_HeroAltasPanel : Layout_Panel
{
    public UITexture pngHeroAltas;
    public UISprite pngGrade;
    public UISprite pngMark;
    public UISprite imgHeroType;
    public List<UISprite> pngStar;
    public List<UISprite> imgSkillList;
    public UILabel txtHeroName;

    public Vector3 _targetPosition;
}
