/*
 * Layout_Panel subclass holding hero display widgets (name, level, icon, heroKind, select, Phalanx
 * stars, grade label), a goods object list with matching icons and bgicons lists, slider sprites
 * with a ProgressAnimationPlayer, and longPressDelay and interval values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_ExperiencePanel : Layout_Panel
{
    public UISprite _powSlider;
    public List<GameObject> goods;
    public UILabel name;
    public UILabel level;
    public UILabel expFull;
    public UISprite icon;
    public UISprite heroKind;
    public UISprite select;
    public UIButton close;
    public Phalanx stars;
    public List<UISprite> icons;
    public List<UISprite> bgicons;
    public float longPressDelay;
    public float interval;
    public GameObject specialEffects;
    public ProgressAnimationPlayer progressPlayer;
    public UISprite sliderForegroundSprite;
    public UILabel txtGradeLevel;
}
