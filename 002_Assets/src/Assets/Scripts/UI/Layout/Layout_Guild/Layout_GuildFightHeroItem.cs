/*
 * Hero entry layout: icon, star phalanx, level and grade display, an HP sprite, a star width and a
 * content root.
 */
using UnityEngine;

public class Layout_GuildFightHeroItem : MonoBehaviour
{
    public UISprite pngHeroIcon;
    public Phalanx goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;
    public UISprite hpSlider;
    public UILabel txtGradeLevel;
    /// <summary>
    /// Integer with no initializer, so 0 until set in the inspector.
    /// </summary>
    public int starWidth;
    public GameObject content;
}
