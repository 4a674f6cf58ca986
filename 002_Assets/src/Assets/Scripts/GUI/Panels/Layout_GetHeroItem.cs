/*
 * MonoBehaviour holding one hero entry's widgets: Phalanx ph, kind and selection sprites, name,
 * level and grade labels, equip objects with icons, a slider object, and two colors set in the
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;

public class Layout_GetHeroItem : MonoBehaviour
{
    public Phalanx ph;
    public UISprite herokind;
    public UILabel name;
    public UISprite bg;
    public UISprite imgItem;
    public UISprite selecticon;
    public UILabel level;
    public UISprite isCan;
    public List<GameObject> equip;
    public List<UISprite> icons;
    public UILabel txtGradeLevel;
    public GameObject slider;
    public Color colorYellow;
    public Color colorGreen;
}
