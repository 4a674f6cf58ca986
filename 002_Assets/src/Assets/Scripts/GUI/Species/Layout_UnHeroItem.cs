/*
 * MonoBehaviour holding one entry: Phalanx ph, a background, a count label, a slider sprite, and
 * name, icon and kind widgets.
 */
using UnityEngine;

public class Layout_UnHeroItem : MonoBehaviour
{
    public Phalanx ph;
    public UISprite bg;
    public UILabel sum_text;
    public UISprite _powSlider;
    public UILabel name;
    public UISprite imgItem;
    public UISprite herokind;
}
