/*
 * MonoBehaviour holding one hero entry: icon, star objects, level and grade labels, grade sprite,
 * blood sprite with its parent object, and a dead marker.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class Layout_ExpeditionHeroItem : MonoBehaviour
{
    public UISprite pngHeroIcon;
    public List<GameObject> goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;
    public UILabel txtGradeLevel;
    public UISprite pngBlood;
    public GameObject goIsDead;
    public GameObject goBloodParent;
}
