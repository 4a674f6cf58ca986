/*
 * Layout_Panel subclass holding a hero texture, type sprite, name and info labels, a
 * Layout_LotteryRotation, star-level objects and skill sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_GetNewHeroPanel : Layout_Panel
{
    public UITexture imgHeroAltas;
    public UISprite imgHeroType;
    public UILabel txtInfo;
    public Layout_LotteryRotation heroRotation;
    public GameObject[] objStarLevel;
    public List<UISprite> imgSkillList;
    public UILabel txtHeroName;
}
